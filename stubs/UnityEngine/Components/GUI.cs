// Stand-in for the Unity engine's immediate-mode GUI (components stand-in: no rendering, no sound,
// state only): OnGUI is never called here and a label draws nothing.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text) {}
	}
}
