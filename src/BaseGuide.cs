using UnityEngine;

/// <summary>
/// One entry of the "I want" guide, and the panel it leads to (a shop page when goesTo_ShopIndex >= 0).
/// </summary>
[System.Serializable]
public class BaseGuide
{
	public BaseGuideType baseGuideType;
	public string title;
	public string content;
	public GameObject goesTo_prefab;
	public int goesTo_ShopIndex;
}
