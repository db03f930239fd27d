using UnityEngine;

/// <summary>
/// The colour of each item level (level n at entry n), used for hero and weapon icons and marks.
/// </summary>
public class List_UpgradableControl : MonoBehaviour {
	public Color[] color_level;
}
