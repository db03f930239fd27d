using UnityEngine;

/// <summary>
/// One arena tier.
/// </summary>
[System.Serializable]
public class JJCTierBase
{
	public string formalName;
	public Sprite tierIcon;
}
