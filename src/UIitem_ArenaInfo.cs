using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// One player of an arena sort list: rank, avatar, name, wins, and a mark for the reward band the
/// rank falls in (CC_GameManager.JJCRankId_To_TierIndex). The local player's row is marked.
/// </summary>
public class UIitem_ArenaInfo : EnhancedScrollerCellView
{
	public Text txt_Rank;
	public Text txt_Name;
	public Text txt_Wins;
	public Image img_Avatar;
	public GameObject[] band_Marks;
	public GameObject panel_Mine;

	public void SetData(ServeData_AntiUserSortDtoRet sortdata, int count, JJCType type, CC_GameManager gamemanager)
	{
		// m_rank counts from 0.
		int rank = (int)sortdata.m_rank + 1;
		txt_Rank.text = rank.ToString();
		txt_Name.text = string.IsNullOrEmpty(sortdata.value.nickname) ? sortdata.uid.ToString() : sortdata.value.nickname;
		txt_Wins.text = sortdata.value.wintimes.ToString();
		int listIndex = gamemanager.CharacterIndex_To_ListIndex(sortdata.value.avatarid / 100);
		int outlookIndex = gamemanager.OutlookIndex_To_ListIndex(sortdata.value.avatarid / 100, sortdata.value.avatarid);
		if (listIndex != -1 && outlookIndex != -1)
		{
			img_Avatar.sprite = gamemanager.characters[listIndex]._characterOutlook[outlookIndex].Avatar;
		}
		int band = gamemanager.JJCRankId_To_TierIndex(type, gamemanager.JJCRankId_To_ListPosition(rank, count));
		for (int i = 0; i < band_Marks.Length; i++)
		{
			band_Marks[i].SetActive(i == band);
		}
		panel_Mine.SetActive(sortdata.uid == PlayerSingleton.player_UID);
	}
}
