using UnityEngine;

/// <summary>
/// Puts a skin on a hero model. The model holds one mesh object per skin, named formattedPath +
/// outlook id (for example "MESH_Player_100101"); Change shows that one and hides the other skins.
/// </summary>
public class Outlook_Manager : MonoBehaviour
{
	public static Outlook_Manager instance;

	void Awake()
	{
		instance = this;
	}

	public void Change(int heroId, int outlookId, Transform target, string formattedPath)
	{
		string wanted = formattedPath + outlookId;
		foreach (Transform child in target.GetComponentsInChildren<Transform>(true))
		{
			if (child != target && child.name.StartsWith(formattedPath))
			{
				child.gameObject.SetActive(child.name == wanted);
			}
		}
	}
}
