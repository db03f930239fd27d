/*
 * Builds a flat ribbon mesh along the path by stepping the sibling MoveAlongPath from distance 0
 * to the path length and reading its transform after each step. At each sample it emits a left and
 * right edge vertex, width apart, with the transform's up as normal. A new pair is added only when
 * the rotation has turned by deltaAngle or the end is reached, so straight parts get few vertices.
 * The mesh is assigned to the path object's MeshFilter.
 */
using UnityEngine;
using System.Collections.Generic;
using CydaLin;

[RequireComponent(typeof(MoveAlongPath))]
public class BuildMeshAlongPath : MonoBehaviour {
	[Range(1, 50)] public float width = 6;
	/// <summary>
	/// Degrees of rotation since the last emitted pair that force a new pair.
	/// </summary>
	[Range(0.5f, 5)] public float deltaAngle = 3;

	[Range(0.01f, 1)] public float uvxPerUnit = 0.1f;

	[Range(0.01f, 1)] public float stepDistance = 0.05f;

	public void Build(){
		var vertexList = new List<Vector3>();
		var normalList = new List<Vector3>();
		var uvList = new List<Vector2>();
		var indexList = new List<int>();
		var moveAlongPath = GetComponent<MoveAlongPath>();
		var t = moveAlongPath.transform;
		float length = moveAlongPath.path.length;
		// Reset to the start so the first pair sits at distance 0.
		moveAlongPath.distance = 0;
		// vertices
		vertexList.Add(t.position - t.right*(width*0.5f));
		vertexList.Add(t.position + t.right*(width*0.5f));
		// normal
		normalList.Add(t.up);
		normalList.Add(t.up);
		// uv
		uvList.Add(new Vector2(0,1));
		uvList.Add(new Vector2(0,0));
		
		var r = t.rotation;
		while(moveAlongPath.distance < length){
			// Clamping makes the last step land exactly on length, e.g. length 1.02 with step 0.05
			// ends at 1.02, not 1.05.
			moveAlongPath.distance = Mathf.Clamp(moveAlongPath.distance + stepDistance, 0f, length);
			// A straight path therefore yields just the start and end pairs, one quad; a
			// zero-length path yields no triangles.
			if(Quaternion.Angle(r, t.rotation) >= deltaAngle || moveAlongPath.distance == length){
				r = t.rotation;
				// vertex
				vertexList.Add(t.position - t.right*(width*0.5f));
				vertexList.Add(t.position + t.right*(width*0.5f));
				// normal
				normalList.Add(t.up);
				normalList.Add(t.up);
				// uv
				uvList.Add(new Vector2(moveAlongPath.distance*uvxPerUnit,1));
				uvList.Add(new Vector2(moveAlongPath.distance*uvxPerUnit,0));
				// index
				indexList.Add(vertexList.Count-4);
				indexList.Add(vertexList.Count-2);
				indexList.Add(vertexList.Count-3);
				indexList.Add(vertexList.Count-3);
				indexList.Add(vertexList.Count-2);
				indexList.Add(vertexList.Count-1);
			}
		}
		// build mesh
		var mesh = new Mesh();
		mesh.vertices = vertexList.ToArray();
		mesh.normals = normalList.ToArray();
		mesh.uv = uvList.ToArray();
		mesh.triangles = indexList.ToArray();
		mesh.RecalculateBounds();
		moveAlongPath.path.gameObject.SafeGetComponent<MeshFilter>().sharedMesh = mesh;
	}
}
