using UnityEngine;

/// <summary>
/// Added by List_Top to the game manager when third-party debug output is on; b_DebugOnScreen
/// asks for that output on the screen as well as in the log.
/// </summary>
public class Debug_Outlog : MonoBehaviour {
	public bool b_DebugOnScreen;
}
