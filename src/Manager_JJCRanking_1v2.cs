/*
 * Keeps the local one-versus-two arena ranking in step with the server, following the same scheme
 * as the other arena managers with two differences. Registration touches local state only for the
 * one-versus-two type. A successful list reply ends the current fetch cycle and cancels any
 * pending retry. Update compares server timestamps held in the shared player record to start
 * periodic and delayed fetches, and it turns a failed fetch into a one-second retry. The
 * result-upload and list callbacks keep the player record and the local sorted list in agreement.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Manager_JJCRanking_1v2 : Manager_JJCRankingMain
{
	/// <summary>
	/// Requests left in the current fetch cycle; set to 3 when a cycle starts, decremented per
	/// request, and set to 0 by a successful reply.
	/// </summary>
	int getlistTimes;
	/// <summary>
	/// Unity time for the next retry after a failure, or 0 when none is pending.
	/// </summary>
	float getlistDelayTimer;

	void Update()
	{
		if(PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null) return;

		// The pending retry is consumed before it runs, so each failure leads to at most one
		// resend.
		if(getlistDelayTimer!=0 && Time.time>getlistDelayTimer)
		{
			getlistDelayTimer = 0;
			GetRankingList_Again();
		}

		//check need to decide opening state
		if((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.got == 0
		   && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.stmp!=0
		   && (long)GameTimeSingleton.serveTimeStamp > PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.stmp)
		{
			//已经到点了
			StartToGetRankingListData();
			// stmp is the next server time at which the list is refetched while got is 0; each
			// firing pushes it 600 seconds ahead.
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.stmp = (int)GameTimeSingleton.serveTimeStamp + 600;

			if(!PlayerGuideSingleton.b_TimeOpened_Arena1v2)
			{
				// When the arena is not open by time, periodic fetching stops (stmp 0), and one
				// delayed check is armed 30 seconds ahead in rfstm.
				PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.stmp = 0;
				PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm = (int)GameTimeSingleton.serveTimeStamp + 30;
			}
		}

		//check delay refresh state
		if((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm!=0
		   && (long)GameTimeSingleton.serveTimeStamp > PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm)
		{
			// Clearing rfstm first makes this a one-shot check.
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rfstm = 0;
			// The fetch runs only while open is 1; moving open to 2 keeps it from firing again for
			// this record.
			if(!PlayerGuideSingleton.b_TimeOpened_Arena1v2 && (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open == 1)
			{
				PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.open = 2;
				StartToGetRankingListData();
			}
		}
	}
	
	//register this match
	public override void OnRegistThisMatch (string m_tier, int m_maxtier, int maxticket, int type)
	{
		if(type == (int)RankingSingleton.RankType.JJC_1v2)
		{
			//initialize local data
			RankingSingleton.antiRanking_JJC1v2 = new AntiJJCRankingBase();
			// The list is reset on each one-versus-two registration, and the player is added to it.
			RankingSingleton.antiRanking_JJC1v2.list = new List<AntiRankingPlayerBase>();

			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking = new ServeData_AntiJJCRankingBase(){
				rkid = 1,//my ranking info
				tierId = int.Parse(m_tier),
				open = 1,
				stmp = (int)GameTimeSingleton.serveTimeStamp + 600,
				maxtier = m_maxtier,
				mtkt = maxticket
			};

			//add yourself into list
			RankingSingleton.antiRanking_JJC1v2.list.Add(new AntiRankingPlayerBase(){
				rankid = 1,aid = PlayerSingleton.pPlayerBase.avatarid,uid = PlayerSingleton.player_UID,
				uun = PlayerSingleton.player_NickName
			});
		}

		// This reads tierId from the player data, which exists only for the one-versus-two type.
		if(type == (int)RankingSingleton.RankType.JJC_1v2)
			Serve_GetRankingList(type,PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId);

		// The base handler runs for every type, after any one-versus-two setup.
		base.OnRegistThisMatch (m_tier, m_maxtier, maxticket, type);
	}
	
	//register failed
	public override void OnRegistThisMatchFailed ()
	{
		// These failure and ticket callbacks only pass through to the base class.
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
		if(type == (int)RankingSingleton.RankType.JJC_1v2)
		{
			// The reply's win, lose, tie, kill, death and suicide counts overwrite the player
			// record, which registration must already have created.
			ServeData_JJCRankingBase jjcbase = PublicFunctions.DeserializeObject<ServeData_JJCRankingBase>(result);
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.win = jjcbase.win;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.lose = jjcbase.lose;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tie = jjcbase.tie;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.kill = jjcbase.kill;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.death = jjcbase.death;
			PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.suicide = jjcbase.suicide;

			//incase of anticheat,need to adjust num
			if((int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.num<(int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.win + (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.lose)
			{
				// num never stays below win plus lose: num 2 with 3 wins and 1 loss becomes 4.
				PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.num = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.win + PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.lose;
			}

			if(RankingSingleton.antiRanking_JJC1v2!=null)
			{
				// The loop stops at the first entry whose uid matches the player; if none matches,
				// nothing is copied.
				for(int i=0;i<RankingSingleton.antiRanking_JJC1v2.list.Count;i++)
				{
					if((long)RankingSingleton.antiRanking_JJC1v2.list[i].uid == PlayerSingleton.player_UID)
					{
						RankingSingleton.antiRanking_JJC1v2.list[i].win = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.win;
						RankingSingleton.antiRanking_JJC1v2.list[i].lose = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.lose;
						RankingSingleton.antiRanking_JJC1v2.list[i].tie = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tie;
						RankingSingleton.antiRanking_JJC1v2.list[i].kill = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.kill;
						RankingSingleton.antiRanking_JJC1v2.list[i].death = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.death;
						RankingSingleton.antiRanking_JJC1v2.list[i].suicide = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.suicide;
						break;
					}
				}

				AntiRankingPlayerBase[] rankinglist = RankingSingleton.antiRanking_JJC1v2.list.ToArray();
				// Sorting yields a new ranking object that replaces antiRanking_JJC1v2.
				RankingSingleton.antiRanking_JJC1v2 = SortRanking(rankinglist,type);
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
		// Restarts the three-request budget and sends the first request at once.
		getlistTimes = 3;//3次机会
		GetRankingList_Again();
	}
	void GetRankingList_Again()
	{
		// Each pass while attempts remain sends a request with tier argument 1; once the counter
		// is 0, the next pass opens the popup without sending.
		if(getlistTimes>0)
		{
			getlistTimes--;
			Serve_GetRankingList((int)RankingSingleton.RankType.JJC_1v2,1);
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
		if(type == (int)RankingSingleton.RankType.JJC_1v2)
		{
			//刷新成功
			getlistTimes = 0;
			// Zeroing both values cancels a pending retry, so a later failure leads the delayed
			// retry straight to the popup instead of a resend.
			getlistDelayTimer = 0;

			try {
				// A parse or sort exception leaves the ranking null; SetAntiRankingJJC1v2 is still
				// called either way.
				RankingPlayerBase[] rankinglist = PublicFunctions.DeserializeObject<RankingPlayerBase[]>(result);
				RankingSingleton.antiRanking_JJC1v2 = SortRanking(rankinglist,type);
			} catch {
				RankingSingleton.antiRanking_JJC1v2 = null;
			}

			RankingSingleton.SetAntiRankingJJC1v2();
		}
		base.OnGetRankingList (result, type);
	}
	
	//when getting ranking list failed
	public override void OnGetRankingListFailed ()
	{
		// The retry is deferred one second and handled in Update.
		getlistDelayTimer = Time.time + 1;//延迟1秒再发送请求
		base.OnGetRankingListFailed ();
	}
}
