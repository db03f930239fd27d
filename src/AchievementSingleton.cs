/*
 * Keeps one shared achievement table in a static field and moves its status between incoming user
 * records, a save snapshot and gameplay events. Incoming records either patch a single entry by
 * achievement id, or are sorted and rebuilt into a full status list that is then applied by unique
 * id. The Check methods each advance a fixed index range of the table, mark entries as earned once
 * progress reaches max, and report id, a 0/1/2 state and progress through the game manager's
 * rabbitmqclientmanager. The methods read achievement.achievements, so that field must be
 * populated before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AchievementSingleton {
	
	/// <summary>
	/// Shared table that every method works on; the Check methods address entries by fixed
	/// position, so list order must line up with their ranges, and the last range (indices 69–73)
	/// needs at least 74 entries.
	/// </summary>
	public static ServeData_GameData_Achievement achievement;

	/// <summary>
	/// Reorders the caller's list in place when more than one record arrives, so callers should not
	/// rely on its order afterwards.
	/// </summary>
	public static void RefreshServeDataFromUserDto_Achievement(List<UserArchievementDto> achievementlist){
		// The single-record path is taken only when exactly one record arrives and the table is
		// non-empty; it touches only entries whose achievementid matches and leaves all others
		// unchanged, unlike the full rebuild below.
		if (achievementlist.Count == 1 && achievement.achievements != null && achievement.achievements.Count>0) {
			for(int a = 0; a < achievement.achievements.Count; a++){
				if(achievement.achievements[a].achievementid == achievementlist[0].archievementid){
					// Status maps as 0 to neither flag, 1 to b_Get only, 2 to both; any other
					// value of 1 or more, such as 3, sets b_Get but not b_Got.
					achievement.achievements[a].b_Get = (achievementlist[0].archievementstatus>=1);
					achievement.achievements[a].b_Got = (achievementlist[0].archievementstatus==2);
					achievement.achievements[a].progress.crrt = achievementlist[0].current_progress;
				}
			}
		}
		else {
			// In-place selection sort ascending by archievementid: ids [5,2,9] become [2,5,9]
			// after the first pass swaps indices 0 and 1.
			int mindex = 0;
			for(int a = 0; a < (achievementlist.Count-1); a++){
				mindex = a;
				for(int b = (a+1); b < (achievementlist.Count); b++){
					if(achievementlist[b].archievementid < achievementlist[mindex].archievementid){
						mindex = b;
					}
				}
				UserArchievementDto temp = achievementlist[mindex];
				achievementlist[mindex] = achievementlist[a];
				achievementlist[a] = temp;
			}

			ServeData_GameData_AchievementStatus serveachvs = new ServeData_GameData_AchievementStatus ();
			serveachvs.achievements = new List<AchievementStatus>();

			// Produces one status per table entry, in table order; an entry with no matching
			// record is added as a freshly constructed AchievementStatus without the uniqueID and
			// progress copied below.
			for(int a = 0; a < achievement.achievements.Count; a++){
				AchievementStatus adata = new AchievementStatus();
				// The inner loop does not stop at a match, so with duplicate ids the last matching
				// record in the sorted list wins.
				for (int b = 0; b < achievementlist.Count; b++){
					if (achievement.achievements[a].achievementid == achievementlist[b].archievementid){
						adata.uniqueID = achievement.achievements[a].uniqueID;
						adata.b_Get = (achievementlist[b].archievementstatus>=1);
						adata.b_Got = (achievementlist[b].archievementstatus==2);
						adata.progress = new AchvProgress();
						adata.progress.max = achievement.achievements[a].progress.max;
						adata.progress.crrt = achievementlist[b].current_progress;
					}
				}
				serveachvs.achievements.Add(adata);
			}			

			// The rebuilt list is applied by uniqueID, which also resets table entries that found
			// no match.
			GetDataToServe_GameData_Achievement(serveachvs);
		}
	}

	/// <summary>
	/// Applies a status list to the table by uniqueID; if content is null or has no entries, the
	/// table keeps its current values.
	/// </summary>
	public static void GetDataToServe_GameData_Achievement(ServeData_GameData_AchievementStatus content){
		if (content != null && content.achievements != null && content.achievements.Count > 0) {
			for(int a = 0; a < achievement.achievements.Count; a++){
				bool b_checknext = false;
				for(int b = 0; b < content.achievements.Count; b++){
					if(achievement.achievements[a].uniqueID == content.achievements[b].uniqueID){
						achievement.achievements[a].b_Get = content.achievements[b].b_Get;
						achievement.achievements[a].b_Got = content.achievements[b].b_Got;
						achievement.achievements[a].progress.crrt = content.achievements[b].progress.crrt;
						b_checknext = true;
						// Stops at the first status with this uniqueID, so later duplicates in
						// content are ignored.
						break;
					}
				}
				// A table entry with no matching status is reset to not earned, not claimed and
				// zero progress.
				if(!b_checknext){
					achievement.achievements[a].b_Get = false;
					achievement.achievements[a].b_Got = false;
					achievement.achievements[a].progress.crrt = 0;
				}
			}
		}
	}

	/// <summary>
	/// Builds a snapshot of the whole table as new status objects with fresh AchvProgress, carrying
	/// both max and current progress; it is the reverse of GetDataToServe_GameData_Achievement.
	/// </summary>
	public static ServeData_GameData_AchievementStatus SetDataToServe_GameData_Achievement(){
		ServeData_GameData_AchievementStatus serveachvs = new ServeData_GameData_AchievementStatus ();
		serveachvs.achievements = new List<AchievementStatus>();
		for (int a = 0; a < achievement.achievements.Count; a++) {
			AchievementStatus adata = new AchievementStatus();
			adata.uniqueID = achievement.achievements[a].uniqueID;
			adata.b_Get = achievement.achievements[a].b_Get;
			adata.b_Got = achievement.achievements[a].b_Got;
			adata.progress = new AchvProgress();
			adata.progress.max = achievement.achievements[a].progress.max;
			adata.progress.crrt = achievement.achievements[a].progress.crrt;
			serveachvs.achievements.Add (adata);
		}
		return serveachvs;
	}

	/// <summary>
	/// Both updates and counts: any unearned entry whose progress has reached max is flagged b_Get,
	/// then entries earned but not yet claimed are counted. Example: crrt 10, max 10, both flags
	/// false becomes b_Get and adds 1. These flag changes are not reported through the game
	/// manager.
	/// </summary>
	public static int CheckNewAchievementAvailable(){
		int result = 0;
		for (int a = 0; a < achievement.achievements.Count; a++) {
			if(!achievement.achievements[a].b_Get){
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
			}
			if(!achievement.achievements[a].b_Got){
				if(achievement.achievements[a].b_Get){
					result = result + 1;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Increments entries 0–5 by one per call. Entries already b_Got are skipped entirely, with no
	/// progress change and no report. Example: crrt 4, max 5 becomes 5, sets b_Get and reports
	/// state 1 with progress 5. Progress keeps rising past max on later calls until b_Got is set,
	/// and b_Get is never cleared here.
	/// </summary>
	public static void Check_Achievement_1_to_6(CC_GameManager gamemanager)
	{
		for (int a = 0; a < 6; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				// State is 2 if claimed, else 1 if earned, else 0; because claimed entries are
				// skipped, this path only sends 0 or 1.
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same per-call increment and report as Check_Achievement_1_to_6, for indices 6 to 10.
	/// </summary>
	public static void Check_Achievement_7_to_11(CC_GameManager gamemanager)
	{
		for (int a = 6; a < 11; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same increment pattern for indices 11 to 15.
	/// </summary>
	public static void Check_Achievement_12_to_16(CC_GameManager gamemanager)
	{
		for (int a = 11; a < 16; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same increment pattern for indices 16 to 20.
	/// </summary>
	public static void Check_Achievement_17_to_21(CC_GameManager gamemanager)
	{
		for (int a = 16; a < 21; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same increment pattern for indices 21 to 27, seven entries.
	/// </summary>
	public static void Check_Achievement_22_to_28(CC_GameManager gamemanager)
	{
		for (int a = 21; a < 28; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Adds deltakills instead of one to indices 28 to 32; a delta of zero still sends a report,
	/// and a negative delta lowers progress without clearing b_Get.
	/// </summary>
	public static void Check_Achievement_29_to_33(int deltakills, CC_GameManager gamemanager)
	{
		for (int a = 28; a < 33; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + deltakills;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same delta-based update as Check_Achievement_29_to_33, for indices 33 to 37.
	/// </summary>
	public static void Check_Achievement_34_to_38(int deltakills, CC_GameManager gamemanager)
	{
		for (int a = 33; a < 38; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + deltakills;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same increment pattern for indices 38 to 41.
	/// </summary>
	public static void Check_Achievement_39_to_42(CC_GameManager gamemanager)
	{
		for (int a = 38; a < 42; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same increment pattern for indices 42 to 44.
	/// </summary>
	public static void Check_Achievement_43_to_45(CC_GameManager gamemanager)
	{
		for (int a = 42; a < 45; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same increment pattern for indices 45 to 49.
	/// </summary>
	public static void Check_Achievement_46_to_50(CC_GameManager gamemanager)
	{
		for (int a = 45; a < 50; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Does nothing at all when ServerSingleton.b_useRabbitMQ is false, whereas the increment
	/// methods update and report regardless of that flag.
	/// </summary>
	public static void Check_Achievement_51_to_55(CC_GameManager gamemanager)
	{
		if (!ServerSingleton.b_useRabbitMQ)
			return;

		// Progress is set to the number of hero skins whose lkd equals 1, recounted on each call
		// rather than accumulated.
		int skincounter = 0;
		for(int a = 0 ; a < PlayerGameDataSingleton.antiplayergamedata_heroskin.Count; a++){
			if(PlayerGameDataSingleton.antiplayergamedata_heroskin[a].lkd==1){
				skincounter = skincounter + 1;
			}
		}
		for (int a = 50; a < 55; a++) {
			// Reports only when the count differs from the stored progress. Example: 3 unlocked
			// skins with crrt 2 sets 3 and reports, and a repeat call with 3 sends nothing.
			if(!achievement.achievements[a].b_Got && achievement.achievements[a].progress.crrt != skincounter){
				achievement.achievements[a].progress.crrt = skincounter;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same recount-and-report-on-change pattern for indices 55 to 58, counting heroes with unlckd
	/// set, and also skipped when b_useRabbitMQ is false.
	/// </summary>
	public static void Check_Achievement_56_to_59(CC_GameManager gamemanager)
	{
		if (!ServerSingleton.b_useRabbitMQ)
			return;

		int herocounter = 0;
		for(int a = 0 ; a < PlayerGameDataSingleton.antiplayergamedata_hero.Count; a++){
			if(PlayerGameDataSingleton.antiplayergamedata_hero[a].unlckd){
				herocounter = herocounter + 1;
			}
		}
		for (int a = 55; a < 59; a++) {
			if(!achievement.achievements[a].b_Got && achievement.achievements[a].progress.crrt != herocounter){
				achievement.achievements[a].progress.crrt = herocounter;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Same recount pattern for indices 59 to 62, counting weapons with unlckd set.
	/// </summary>
	public static void Check_Achievement_60_to_63(CC_GameManager gamemanager)
	{
		if (!ServerSingleton.b_useRabbitMQ)
			return;

		int weaponcounter = 0;
		for(int a = 0 ; a < PlayerGameDataSingleton.antiplayergamedata_weapon.Count; a++){
			if(PlayerGameDataSingleton.antiplayergamedata_weapon[a].unlckd){
				weaponcounter = weaponcounter + 1;
			}
		}
		for (int a = 59; a < 63; a++) {
			if(!achievement.achievements[a].b_Got && achievement.achievements[a].progress.crrt != weaponcounter){
				achievement.achievements[a].progress.crrt = weaponcounter;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Adds deltacoin to indices 63 to 68, reporting even when the delta is zero.
	/// </summary>
	public static void Check_Achievement_64_to_69(int deltacoin, CC_GameManager gamemanager)
	{
		for (int a = 63; a < 69; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + deltacoin;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}

	/// <summary>
	/// Increments the last range, indices 69 to 73, by one per call.
	/// </summary>
	public static void Check_Achievement_70_to_74(CC_GameManager gamemanager)
	{
		for (int a = 69; a < 74; a++) {
			if(!achievement.achievements[a].b_Got){
				achievement.achievements[a].progress.crrt = achievement.achievements[a].progress.crrt + 1;
				if(achievement.achievements[a].progress.crrt >= achievement.achievements[a].progress.max){
					achievement.achievements[a].b_Get = true;
				}
				gamemanager.rabbitmqclientmanager.WriteArchievementInfo(achievement.achievements[a].achievementid, (achievement.achievements[a].b_Got)?2:((achievement.achievements[a].b_Get)?1:0), achievement.achievements[a].progress.crrt);
			}
		}
	}
}
