/*
 * Places nodeCount points at even angles around the Y axis, e.g. 16 nodes sit 22.5 degrees apart,
 * each at a random radius and height, then sets them as the CardinalPath nodes.
 */
using UnityEngine;
using CydaLin;

[RequireComponent(typeof(CardinalPath))]
public class CreateRandomPath : MonoBehaviour {
	[Range(4, 32)] public int nodeCount = 16;
	[Range(20, 60)] public float minRadius = 25;
	[Range(20, 60)] public float maxRadius = 55;
	[Range(0, 20)] public float maxHeight = 10;
	public void Generate(){
		var points = new Vector3[nodeCount];
		for(int i = 0; i < nodeCount; i++){
			float radians = Mathf.PI*2*i/nodeCount;
			float r = Random.Range(minRadius, maxRadius);
			var p = new Vector3(
				Mathf.Cos(radians)*r,
				Random.Range(0, maxHeight),
				Mathf.Sin(radians)*r
			);
			points[i] = p;
		}
		var path = GetComponent<CardinalPath>();
		path.SetNodes(points);
	}
}
