using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using Beebyte.Obfuscator;

/// <summary>
/// One past match of the battle history: time, mode, result, cup change and one line per player
/// (team mates first, then the enemies). A player's line opens the player pop-up, from which a
/// friend request can be sent.
/// </summary>
public class UIItem_BattleHistoryMain : EnhancedScrollerCellView
{
	public Text txt_Time;
	public Text txt_GamePlay;
	public GameObject panel_Win;
	public GameObject panel_Lose;
	public Text txt_DeltaCup;
	/// <summary>
	/// One text per player line; lines past the match's players are hidden.
	/// </summary>
	public Text[] txt_Players;
	public UIPop_BattleHistory_PlayerInfo pop_PlayerInfo;

	private BattleRecordBase m_record;

	public void SetData(BattleRecordBase record, CC_GameManager gamemanager)
	{
		m_record = record;
		txt_Time.text = record.battleTimeValue;
		txt_GamePlay.text = record.gamePlay.gameplayType.ToString();
		panel_Win.SetActive(record.b_Win);
		panel_Lose.SetActive(!record.b_Win);
		txt_DeltaCup.text = record.deltaCupNum.ToString();
		for (int i = 0; i < txt_Players.Length; i++)
		{
			MultiplePlayerStatusBase player = PlayerAt(i);
			txt_Players[i].gameObject.SetActive(player != null);
			if (player != null)
			{
				txt_Players[i].text = player.m_PlayerName + "  " + player.Obm_Kills + "/" + player.Obm_Deaths + "/" + player.Obm_helps;
			}
		}
	}

	MultiplePlayerStatusBase PlayerAt(int line)
	{
		int friends = m_record.friendinfo == null ? 0 : m_record.friendinfo.Count;
		if (line < friends)
		{
			return m_record.friendinfo[line];
		}
		line -= friends;
		if (m_record.enemyinfo != null && line < m_record.enemyinfo.Count)
		{
			return m_record.enemyinfo[line];
		}
		return null;
	}

	[SkipRename]
	public void BttnClick_OpenPlayerInfo(int line)
	{
		MultiplePlayerStatusBase player = PlayerAt(line);
		// AI players have no account to ask.
		if (player == null || player.m_IamAI)
		{
			return;
		}
		pop_PlayerInfo.playerUid = player.m_PlayerUid.ToString();
		pop_PlayerInfo.gameObject.SetActive(true);
		pop_PlayerInfo.Initial();
	}
}
