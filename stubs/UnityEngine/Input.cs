// Stand-in for the Unity engine: Input (keyboard only), fed by the typed `key NAME` command for one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

		internal static bool TryParse(string name, out KeyCode key)
		{
			string n = name.Trim();
			if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
			n = n.Replace(" ", "");
			return Enum.TryParse(n, true, out key) && key != KeyCode.None;
		}

		internal static void Press(KeyCode key) { lock (s_Pending) s_Pending.Add(key); }

		internal static void NextFrame()
		{
			s_Up = s_Down;
			lock (s_Pending)
			{
				s_Down = new HashSet<KeyCode>(s_Pending);
				s_Pending.Clear();
			}
		}

		internal static void Clear()
		{
			lock (s_Pending) s_Pending.Clear();
			s_Down = new HashSet<KeyCode>();
			s_Up = new HashSet<KeyCode>();
		}

		static KeyCode Parse(string name)
		{
			KeyCode k;
			if (!TryParse(name, out k)) throw new ArgumentException("Input Key named: " + name + " is unknown");
			return k;
		}

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		/// <summary>
		/// GetKey here matches GetKeyDown (press frame only) and GetKeyUp comes the next frame; in
		/// Unity GetKey lasts while held, GetKeyUp comes on release.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
	}
}
