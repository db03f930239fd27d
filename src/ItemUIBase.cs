/*
 * Holds an item's count, icon and list indices for hero, weapon and skin entries.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
public class ItemUIBase {

	public int m_num;
	public Sprite m_icon;
	public int writeheroinfo_listindex;
	public int writeweaponinfo_listindex;
	public int writeskininfo_listindex;
}
