// Stand-in for the Unity engine's asset types (components stand-in: no rendering, no sound, state
// only): Material, Shader, Mesh, Sprite, Texture and Font are blank placeholders with public
// parameterless constructors that keep what the scripts set on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material() {}

		// A copy of source's settings.
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
		}

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		// 2000 is the engine's queue for opaque geometry.
		public int renderQueue { get; set; } = 2000;
	}

	public class Shader : Object
	{
		public Shader() {}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
	}

	public class Mesh : Object
	{
		public Mesh() {}

		public Vector3[] vertices { get; set; } = new Vector3[0];

		public Vector3[] normals { get; set; } = new Vector3[0];

		public Vector2[] uv { get; set; } = new Vector2[0];

		public int[] triangles { get; set; } = new int[0];

		// This mesh becomes the meshes' vertices, normals, uvs and triangles (re-indexed) one after
		// another. There are no submeshes and no matrices here, so both flags change nothing.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<int> t = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				foreach (int i in ci.mesh.triangles)
					t.Add(i + v.Count);
				v.AddRange(ci.mesh.vertices);
				n.AddRange(ci.mesh.normals);
				uvs.AddRange(ci.mesh.uv);
			}
			vertices = v.ToArray();
			normals = n.ToArray();
			uv = uvs.ToArray();
			triangles = t.ToArray();
		}

		// Nothing is drawn, so no bounds are kept.
		public void RecalculateBounds() {}
	}

	public class Sprite : Object
	{
		public Sprite() {}
	}

	public class Texture : Object
	{
		public Texture() {}
	}

	public class Font : Object
	{
		public Font() {}
	}
}
