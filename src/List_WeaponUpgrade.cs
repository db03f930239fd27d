using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapon table: every weapon with its launcher stats per level and costs.
/// </summary>
public class List_WeaponUpgrade : MonoBehaviour {
	public List<WeaponListBase> weapons;
	public WeaponMaxAttributeBase weaponMaxAttribute;

	/// <summary>
	/// Hands the rows over by reference.
	/// </summary>
	public void InitialGamemanager(CC_GameManager gamemanager)
	{
		gamemanager.weapons = this.weapons;
		gamemanager.weaponMaxAttribute = this.weaponMaxAttribute;
	}
}
