using UnityEngine;

/// <summary>
/// Opening and closing of popups: a popup prefab is instantiated under the given parent, or under
/// the scene's "Canvas" when none is given, made active and put on top of its siblings.
/// </summary>
public static class UIMethods
{
	/// <summary>
	/// worldPositionStays is passed to SetParent: true keeps the prefab's world placement, false its
	/// local one under the parent.
	/// </summary>
	public static GameObject OpenPopUp(GameObject prefab, Transform parent = null, bool worldPositionStays = false)
	{
		GameObject popup = Object.Instantiate(prefab) as GameObject;
		popup.transform.SetParent(parent != null ? parent : GameObject.Find("Canvas").transform, worldPositionStays);
		popup.transform.SetAsLastSibling();
		popup.SetActive(true);
		return popup;
	}

	/// <summary>
	/// A tip sits on top of whatever is open, keeping its local layout under the parent.
	/// </summary>
	public static GameObject OpenPopUp_Tips(GameObject prefab, Transform parent = null)
	{
		return OpenPopUp(prefab, parent, false);
	}

	/// <summary>
	/// Closes every open popup in the scene.
	/// </summary>
	public static void CloseAllPopup()
	{
		foreach (Popup popup in Object.FindObjectsOfType<Popup>())
		{
			popup.Close();
		}
	}
}
