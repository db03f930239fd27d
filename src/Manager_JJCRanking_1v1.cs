/*
 * Keeps the local one-versus-one arena ranking in step with the server. Registration creates the
 * player's ranking record and a one-entry local list, result uploads copy the server's stats into
 * both and re-sort the list, and ranking-list replies replace the list outright. Update acts as a
 * clock: it compares server timestamps stored in the shared player record to start periodic and
 * delayed list fetches, and it uses Unity time for a one-second retry after a failed fetch. A
 * fetch cycle started by the clock gets three requests before a network-unstable popup is shown.
 * Update does nothing until the player record exists.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Manager_JJCRanking_1v1 : Manager_JJCRankingMain
{
	/// <summary>
	/// Attempts left in the current fetch cycle; StartToGetRankingListData sets it to 3 and
	/// GetRankingList_Again counts it down.
	/// </summary>
	int getlistTimes;
	/// <summary>
	/// Unity time at which a failed fetch is retried, or 0 when no retry is pending; clearing it
	/// before the retry means each failure schedules exactly one resend.
	/// </summary>
	float getlistDelayTimer;

	void Update()
	{
		if(PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null) return;

		if(getlistDelayTimer!=0 && Time.time>getlistDelayTimer)
		{
			getlistDelayTimer = 0;
			GetRankingList_Again();
		}

		//check need to decide opening state
		if((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.got == 0
		   && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.stmp!=0
		   && (long)GameTimeSingleton.serveTimeStamp > PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.stmp)
		{
			//已经到点了
			StartToGetRankingListData();
			// While got is 0, the list is fetched again each time server time passes stmp, and
			// stmp then moves 600 seconds ahead; at server time 10000 the next fetch falls due
			// after 10600.
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.stmp = (int)GameTimeSingleton.serveTimeStamp + 600;

			if(!PlayerGuideSingleton.b_TimeOpened_Arena1v1)
			{
				// If the arena is not open by time, the periodic schedule stops with stmp at 0,
				// and one follow-up check is set 30 seconds out through rfstm.
				PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.stmp = 0;
				PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm = (int)GameTimeSingleton.serveTimeStamp + 30;
			}
		}

		//check delay refresh state
		if((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm!=0
		   && (long)GameTimeSingleton.serveTimeStamp > PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm)
		{
			// rfstm is cleared first so this block fires once for each time it is set.
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rfstm = 0;
			// The follow-up fetch runs only while open is still 1; setting open to 2 keeps it from
			// running again for the same record.
			if(!PlayerGuideSingleton.b_TimeOpened_Arena1v1 && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open == 1)
			{
				PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.open = 2;
				StartToGetRankingListData();
			}
		}

		if(GamePlaySingleton.enableCheat)
		{
			if(Input.GetKeyDown(KeyCode.J))
			{
				Serve_RegistThisMatch((int)RankingSingleton.RankType.JJC_1v1, 1);
			}
			if(Input.GetKeyDown(KeyCode.L))
			{
				Serve_UseATicket((int)RankingSingleton.RankType.JJC_1v1, 1);
			}
			if(Input.GetKeyDown(KeyCode.I))
			{
				Serve_UploadMyResult((int)RankingSingleton.RankType.JJC_1v1, 1, 0, 0, 4, 3, 0, 1);
			}
			if(Input.GetKeyDown(KeyCode.K))
			{
				StartToGetRankingListData();
			}
		}
	}
	
	//register this match
	public override void OnRegistThisMatch (string m_tier, int m_maxtier, int maxticket, int type)
	{
		//initialize local data
		RankingSingleton.antiRanking_JJC1v1 = new AntiJJCRankingBase();
		// The local list is rebuilt for any type, but the player record below is created only for
		// the one-versus-one type.
		RankingSingleton.antiRanking_JJC1v1.list = new List<AntiRankingPlayerBase>();

		if(type == (int)RankingSingleton.RankType.JJC_1v1)
		{
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = new ServeData_AntiJJCRankingBase(){
				rkid = 1,//my ranking info
				tierId = int.Parse(m_tier),
				open = 1,
				stmp = (int)GameTimeSingleton.serveTimeStamp + 600,
				maxtier = m_maxtier,
				mtkt = maxticket
			};
		}

		//add yourself into list
		RankingSingleton.antiRanking_JJC1v1.list.Add(new AntiRankingPlayerBase(){
			rankid = 1,aid = PlayerSingleton.pPlayerBase.avatarid,uid = PlayerSingleton.player_UID,
			uun = PlayerSingleton.player_NickName
		});

		// This first request passes the stored tierId and is not part of a counted cycle; if its
		// failure handler runs while getlistTimes is still 0, the delayed retry shows the popup
		// instead of resending.
		Serve_GetRankingList(type,PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId);

		base.OnRegistThisMatch (m_tier, m_maxtier,maxticket, type);
	}
	
	//register failed
	public override void OnRegistThisMatchFailed ()
	{
		// Registration failure, ticket use and its failure, and upload failure change nothing here
		// and only defer to the base class.
		base.OnRegistThisMatchFailed ();
	}
	
	//when use a ticket
	public override void OnUseATicket ()
	{
		base.OnUseATicket ();
	}
	
	//when use a ticket failed
	public override void OnUseATicketFailed ()
	{
		base.OnUseATicketFailed ();
	}
	
	//when upload my result
	public override void OnUploadMyResult (string result, int type)
	{
		if(type == (int)RankingSingleton.RankType.JJC_1v1)
		{
			// The server's reply supplies the win, lose, tie, kill, death and suicide counts,
			// which overwrite the player record.
			ServeData_JJCRankingBase jjcbase = PublicFunctions.DeserializeObject<ServeData_JJCRankingBase>(result);
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.win = jjcbase.win;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.lose = jjcbase.lose;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tie = jjcbase.tie;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.kill = jjcbase.kill;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.death = jjcbase.death;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.suicide = jjcbase.suicide;

			//incase of anticheat,need to adjust num
			if((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.num<(int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.win + (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.lose)
			{
				// num is raised to at least win plus lose, so num 5 with 4 wins and 3 losses
				// becomes 7; a larger num is left unchanged.
				PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.num = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.win + PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.lose;
			}

			if(RankingSingleton.antiRanking_JJC1v1!=null)
			{
				// Only the first entry whose uid matches the player is updated; if none matches,
				// the list is still re-sorted unchanged.
				for(int i=0;i<RankingSingleton.antiRanking_JJC1v1.list.Count;i++)
				{
					if((long)RankingSingleton.antiRanking_JJC1v1.list[i].uid == PlayerSingleton.player_UID)
					{
						RankingSingleton.antiRanking_JJC1v1.list[i].win = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.win;
						RankingSingleton.antiRanking_JJC1v1.list[i].lose = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.lose;
						RankingSingleton.antiRanking_JJC1v1.list[i].tie = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tie;
						RankingSingleton.antiRanking_JJC1v1.list[i].kill = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.kill;
						RankingSingleton.antiRanking_JJC1v1.list[i].death = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.death;
						RankingSingleton.antiRanking_JJC1v1.list[i].suicide = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.suicide;
						break;
					}
				}

				AntiRankingPlayerBase[] rankinglist = RankingSingleton.antiRanking_JJC1v1.list.ToArray();
				// SortRanking returns a new ranking object, and that object replaces
				// antiRanking_JJC1v1.
				RankingSingleton.antiRanking_JJC1v1 = SortRanking(rankinglist,type);
			}

		}

		base.OnUploadMyResult (result, type);
	}
	
	//when upload my result failed
	public override void OnUploadMyResultFailed ()
	{
		base.OnUploadMyResultFailed ();
	}

	//start to refresh data
	void StartToGetRankingListData()
	{
		// Each call resets the budget to three requests, even while a cycle is already running.
		getlistTimes = 3;//3次机会
		GetRankingList_Again();
	}
	void GetRankingList_Again()
	{
		// With three failures in a row the counter goes 2, 1, 0 as requests are sent; the retry
		// after the third failure finds 0 and opens the popup. These requests always pass 1 as the
		// tier argument.
		if(getlistTimes>0)
		{
			getlistTimes--;
			Serve_GetRankingList((int)RankingSingleton.RankType.JJC_1v1,1);
		}
		else if(getlistTimes==0)
		{
			//几次都失败？
			UIMethods.OpenPopUp(tips_NetworkUnstable);
		}
	}
	
	//when getting ranking list
	public override void OnGetRankingList (string result, int type)
	{
		if(type == (int)RankingSingleton.RankType.JJC_1v1)
		{
			//刷新成功
			try {
				// An exception while parsing or sorting sets the ranking to null.
				// SetAntiRankingJJC1v1 is called in both cases, and a null ranking makes
				// OnUploadMyResult skip its list update.
				RankingPlayerBase[] rankinglist = PublicFunctions.DeserializeObject<RankingPlayerBase[]>(result);
				RankingSingleton.antiRanking_JJC1v1 = SortRanking(rankinglist,type);
			} catch {
				RankingSingleton.antiRanking_JJC1v1 = null;
			}

			RankingSingleton.SetAntiRankingJJC1v1();
		}
		base.OnGetRankingList (result, type);
	}
	
	//when getting ranking list failed
	public override void OnGetRankingListFailed ()
	{
		// Sets a single retry one second later, which Update picks up; GetRankingList_Again then
		// chooses between resending and the popup.
		getlistDelayTimer = Time.time + 1;//延迟1秒再发送请求
		base.OnGetRankingListFailed ();
	}
}
