// Stand-in for the Unity engine's renderers (components stand-in: no rendering, no sound, state only):
// Renderer and its kinds, and MeshFilter, hold their materials, meshes and settings; nothing is drawn.
// A renderer starts with one blank material, as every renderer of a scene has one.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private int m_SortingOrder;
		[SerializeField] private Material[] m_Materials = new Material[] { new Material() };
		// The instance id of the renderer that made these copies: a clone of this renderer makes its own again.
		[NonSerialized] private int m_MaterialsOwner;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}

		// As in Unity, reading material or materials first gives this renderer its own copies of the
		// shared materials, so that changing them leaves other renderers alone.
		public Material material
		{
			get { OwnMaterials(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get { OwnMaterials(); return (Material[])m_Materials.Clone(); }
			set { m_Materials = (Material[])value.Clone(); m_MaterialsOwner = GetInstanceID(); }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		private void OwnMaterials()
		{
			if (m_MaterialsOwner == GetInstanceID())
				return;
			for (int i = 0; i < m_Materials.Length; i++)
			{
				if (m_Materials[i] != null)
					m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
			}
			m_MaterialsOwner = GetInstanceID();
		}
	}

	public class MeshRenderer : Renderer {}

	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] private Mesh m_Mesh;
		[SerializeField] private Transform[] m_Bones = new Transform[0];

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		public Transform[] bones
		{
			get { return m_Bones; }
			set { m_Bones = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		[SerializeField] private Color m_Color = Color.white;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] private Vector3[] m_Positions = new Vector3[2];

		// A new line has two points, as in Unity.
		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
		[SerializeField] private float m_LengthScale = 2f;

		public float lengthScale
		{
			get { return m_LengthScale; }
			set { m_LengthScale = value; }
		}
	}

	public class MeshFilter : Component
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}
	}
}
