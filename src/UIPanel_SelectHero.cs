using UnityEngine;

/// <summary>
/// A hero list whose items (UIScrollItem_SelectWeapon, ID = hero id) show the level, the lock and
/// the upgrade badge. Panels that change heroes or badges call ForceRefresh.
/// </summary>
public class UIPanel_SelectHero : MonoBehaviour
{
	private CC_GameManager gamemanager;

	void Start()
	{
		ForceRefresh();
	}

	public void ForceRefresh()
	{
		if (!gamemanager)
		{
			gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		}
		UIScrollItem_SelectWeapon[] items = GetComponentsInChildren<UIScrollItem_SelectWeapon>();
		for (int i = 0; i < items.Length; i++)
		{
			int arrayListIndex = gamemanager.CharacterIndex_To_ArrayListIndex(items[i].ID);
			if (arrayListIndex == -1)
			{
				continue;
			}
			bool unlocked = PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].unlckd;
			items[i].locked.SetActive(!unlocked);
			items[i].upgrade.SetActive(MenuTips.ShowHeroTip(items[i].ID, gamemanager));
			// clvl counts from 0; a locked hero shows no level.
			items[i].txt_Level.text = unlocked ? ((int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayListIndex].clvl + 1).ToString() : string.Empty;
		}
	}
}
