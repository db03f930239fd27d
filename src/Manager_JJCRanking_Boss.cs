/*
 * Keeps the boss-arena ranking for the local player current by polling the server and folding in
 * local match results. Update reads server timestamps kept in the shared player data: a refresh
 * stamp set 600 seconds ahead triggers a list request, and when
 * PlayerGuideSingleton.b_TimeOpened_ArenaBoss is false, one last refresh runs thirty seconds
 * later. Each list request gets three tries, each retry one second after a failure, before a
 * network warning pops up. Registration, result upload and list replies arrive in the override
 * callbacks, which update the ranking and player-data singletons and then call the base class.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager_JJCRanking_Boss : Manager_JJCRankingMain
{
	/// <summary>
	/// Tries left for the current list request; StartToGetRankingListData sets it to 3 and a
	/// boss-type reply sets it to 0.
	/// </summary>
	private int getlistTimes;
	/// <summary>
	/// Time.time at which a failed list request is retried, or 0 when no retry is pending.
	/// </summary>
	private float getlistDelayTimer;
	
	void Update()
	{		
		if(PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null)
			return;
		
		// Clearing the timer before the retry keeps one failure from firing more than one retry.
		// Trace: tries 3, send (2 left), fail, send (1), fail, send (0), fail, then
		// GetRankingList_Again finds 0 and shows the popup, so three requests in all.
		if(getlistDelayTimer != 0 && Time.time > getlistDelayTimer)
		{
			getlistDelayTimer = 0;
			GetRankingList_Again();
		}
		
		// Periodic refresh runs only while got is 0 and stmp is set and has passed on the server
		// clock; stmp then moves 600 seconds ahead, so the list is fetched at most once per ten
		// minutes.
		if((int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.got == 0 
			&& (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.stmp != 0 
			&& GameTimeSingleton.serveTimeStamp > PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.stmp)
		{
			StartToGetRankingListData();
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.stmp = (int)GameTimeSingleton.serveTimeStamp + 600;
			// With the arena flag off, periodic polling stops (stmp 0) and a one-off refresh is
			// scheduled 30 seconds ahead through rfstm.
			if(! PlayerGuideSingleton.b_TimeOpened_ArenaBoss)
			{
				PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.stmp = 0;
				PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm = (int)GameTimeSingleton.serveTimeStamp + 30;
			}	
		}
		
		// rfstm is cleared first, and open moving from 1 to 2 keeps this final fetch from
		// repeating.
		if((int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm != 0 
			&& GameTimeSingleton.serveTimeStamp > PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm)
		{
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rfstm = 0;
			if(! PlayerGuideSingleton.b_TimeOpened_ArenaBoss)
			{
				if(PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open == 1)
				{
					PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.open = 2;
					StartToGetRankingListData();
				}
			}	
		}
		
		// With cheats enabled, keys A, D, W and S send registration, ticket use, a sample result
		// upload and a list fetch straight to the server.
		if(GamePlaySingleton.enableCheat)
		{
			if(Input.GetKeyDown(KeyCode.A))
				Serve_RegistThisMatch((int)ARENAType.J_Boss, 1);			

			if(Input.GetKeyDown(KeyCode.D))
				Serve_UseATicket((int)ARENAType.J_Boss, 1);

			if(Input.GetKeyDown(KeyCode.W))
				Serve_UploadMyResult((int)ARENAType.J_Boss, 1, 0, 0, 100000, 3, 0, 1);

			if(Input.GetKeyDown(KeyCode.S))
				StartToGetRankingListData();
		}
	}
	
	public override void OnRegistThisMatch(string m_tier, int m_maxtier, int maxticket, int type)
	{
		// The shared ranking is replaced with an empty list on every registration reply, whatever
		// the type.
		RankingSingleton.antiRanking_JJCBoss = new AntiJJCRankingBase();
		RankingSingleton.antiRanking_JJCBoss.list = new List<AntiRankingPlayerBase>();
		
		if(type == ((int) ARENAType.J_Boss))
		{
			// Fresh player data starts polling 600 seconds from now; Int32.Parse throws if m_tier
			// is not a whole number.
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking = new ServeData_AntiJJCRankingBase(){
				rkid = 1,				
				tierId = System.Int32.Parse(m_tier),
				open = 1,
			    stmp = (int)GameTimeSingleton.serveTimeStamp + 600,
				
				maxtier = m_maxtier,			
				mtkt = maxticket,
			};
			
			// Seeds the list with only the local player as rank 1 until a server list arrives.
			RankingSingleton.antiRanking_JJCBoss.list.Add(new AntiRankingPlayerBase{
				rankid = 1,
				aid = PlayerSingleton.pPlayerBase.avatarid, 
				uid = PlayerSingleton.player_UID, 
				uun = PlayerSingleton.player_NickName}
			);
		}	
			
        // For a type other than J_Boss this reads ranking data left from an earlier registration,
        // and is skipped when there is none.
        if(PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null)
            Serve_GetRankingList(type, PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId);
		
		base.OnRegistThisMatch(m_tier, m_maxtier, maxticket, type);
	}
	
	public override void OnRegistThisMatchFailed()
	{
		base.OnRegistThisMatchFailed();
	}
	
	public override void OnUseATicket()
	{
		base.OnUseATicket();
	}

	public override void OnUseATicketFailed()
	{
		base.OnUseATicketFailed();
	}

	public override void OnUploadMyResult(string result, int type)
	{
		if(type == ((int) ARENAType.J_Boss))
		{
			ServeData_JJCRankingBase serveData = PublicFunctions.DeserializeObject<ServeData_JJCRankingBase>(result);
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.win = serveData.win;
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.lose = serveData.lose;
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tie = serveData.tie;
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.kill = serveData.kill;
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.death = serveData.death;
			PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.suicide = serveData.suicide;
			
			// num is raised to win + lose when it lags and is never lowered here; e.g. num 4 with
			// 3 wins and 2 losses becomes 5.
			if(PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num < (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.win + PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.lose))
			{
				PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.win + PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.lose;
			}
						
			if(RankingSingleton.antiRanking_JJCBoss != null)
			{
				// Copies the new totals into the local player's entry, matched by uid, then
				// re-sorts so the order reflects them.
				for(int i = 0; i < RankingSingleton.antiRanking_JJCBoss.list.Count; ++i)
				{
					if(RankingSingleton.antiRanking_JJCBoss.list[i].uid == PlayerSingleton.player_UID)
					{
						RankingSingleton.antiRanking_JJCBoss.list[i].win = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.win;
						RankingSingleton.antiRanking_JJCBoss.list[i].lose = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.lose;
						RankingSingleton.antiRanking_JJCBoss.list[i].tie = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tie;
						RankingSingleton.antiRanking_JJCBoss.list[i].kill = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.kill;
						RankingSingleton.antiRanking_JJCBoss.list[i].death = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.death;
						RankingSingleton.antiRanking_JJCBoss.list[i].suicide = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.suicide;
						break;
					}
				}
				
				AntiRankingPlayerBase[] rankList = RankingSingleton.antiRanking_JJCBoss.list.ToArray();
				RankingSingleton.antiRanking_JJCBoss = SortRanking(rankList, type);
	        }
		}
		
        base.OnUploadMyResult(result, type);
	}
	
	public override void OnUploadMyResultFailed()
	{
		base.OnUploadMyResultFailed();
	}
	
	private void StartToGetRankingListData()
	{
		getlistTimes = 3;
		GetRankingList_Again();
	}
		
	private void GetRankingList_Again()
	{
		if(getlistTimes > 0)
		{
			getlistTimes --;
			Serve_GetRankingList((int)ARENAType.J_Boss, 1);
		}
		else if(getlistTimes == 0)
		{
			UIMethods.OpenPopUp(this.tips_NetworkUnstable, null, false);
		}
	}
		
	public override void OnGetRankingList(string result, int type)
	{
		if(type == ((int) ARENAType.J_Boss))
		{
			// A boss-type reply ends the retry cycle: no tries left and no pending timer.
			getlistTimes = 0;
			getlistDelayTimer = 0;
			try
			{
				RankingPlayerBase[] rankList = PublicFunctions.DeserializeObject<RankingPlayerBase[]>(result);
				
				RankingSingleton.antiRanking_JJCBoss = SortRanking(rankList, type);
			}
			catch
			{
				// Any deserialization or sort error leaves no ranking rather than a partial one;
				// SetAntiRankingJJCBoss runs either way.
				RankingSingleton.antiRanking_JJCBoss = null;
			}
			RankingSingleton.SetAntiRankingJJCBoss();
		}
		
		base.OnGetRankingList(result, type);
	}
	
	public override void OnGetRankingListFailed()
	{
		// Update picks this up one second later and calls GetRankingList_Again, which either
		// spends a try or shows the popup.
		getlistDelayTimer = Time.time + 1;
		base.OnGetRankingListFailed();
	}
}
