/*
 * Moves this camera along one of several BezierPath objects through its MoveAlongPath component.
 * PlayPathAnim picks the path and starts it at cinSpeed, and Update sets the speed to zero once
 * the travelled distance equals that path's length.
 */
using UnityEngine;
using CydaLin;

public class CameraHandler_Cinematic : MonoBehaviour {

	public BezierPath[] paths;
	[HideInInspector]public MoveAlongPath movealong;
	[HideInInspector]public Camera cam;

	BezierPath crrtpath;

	bool initialized;

	public float cinSpeed = 20f;

	#region Init

	/// <summary>
	/// Runs lazily from whichever of Update or PlayPathAnim comes first. With no paths assigned, it
	/// gathers every BezierPath in the scene, or logs an error if none exist.
	/// </summary>
	void Inz () {
		cam = GetComponent<Camera>();
		movealong = GetComponent<MoveAlongPath>();
		if (paths == null || paths.Length == 0) {
			if (FindObjectOfType<BezierPath>()) {
				paths = FindObjectsOfType<BezierPath>();
			} else {
				Debug.LogError("场景内没人有过场摄像机路径");
			}
		}
		movealong.distance = 0;
		initialized = true;
	}

	#endregion

	//Update.
	void Update  () {
		if (!initialized) {
			Inz();
		}
		if (!crrtpath) {
			return;
		}
		if (movealong.distance == crrtpath.length) {
			movealong.speed = 0;
		}
	}

	//播放选加动画.
	public void PlayPathAnim(int index) {
		if (!initialized) {
			Inz();
		}
		// With no paths, the camera is held still instead of moving.
		if (paths != null && paths.Length >0) {
			crrtpath = paths[index];
			movealong.path = paths[index];
			movealong.speed = cinSpeed;
		} else {
			movealong.speed = 0f;
		}
	}
}
