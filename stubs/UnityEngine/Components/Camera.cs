// Stand-in for the Unity engine's Camera and Canvas (components stand-in: no rendering, no sound,
// state only): a camera that sees nothing, a canvas that keeps its sorting settings.
namespace UnityEngine
{
	public class Camera : Behaviour {}

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		[SerializeField] private bool m_OverrideSorting;
		[SerializeField] private int m_SortingOrder;

		public bool overrideSorting
		{
			get { return m_OverrideSorting; }
			set { m_OverrideSorting = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}
	}
}
