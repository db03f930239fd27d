/*
 * Builds computer-controlled players for empty seats in a match and appends each one to
 * AIManagerSingleton.AI.AIs. Fill_ArenaAI and Fill_AI first collect the current players' "pn"
 * names and work out how many seats each team lacks. They then build a list of IQ offsets per team
 * and pass it to GetAIDetail. For each seat, GetAIDetail picks a behaviour by IQ, rolls a hero, a
 * look and a weapon set by weight, and sets a hero level from the game mode or from a win/loss
 * budget. ainamelist is shared state: each Fill call resets it and GetAIName grows it, so a Fill
 * call must come before any name is handed out.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager_AIFillRule : MonoBehaviour {
	public CC_GameManager gamemanager;
	/// <summary>
	/// Names already taken in the current fill: the players' "pn" values plus every AI name given
	/// out so far.
	/// </summary>
	private List<string> ainamelist;
	
	/// <summary>
	/// Arena fill: every missing seat gets IQ offset 1, and GetAIDetail gets win/loss 0 and cup
	/// tier 0. The level then comes from the mode table or from the tier-0 bounds.
	/// </summary>
	public void Fill_ArenaAI(int playernum1, int playernum2, PhotonPlayer[] crrtPlayList){
		ainamelist=new List<string>();
		if (crrtPlayList!=null && crrtPlayList.Length>0){
			for (int i=0; i<crrtPlayList.Length; i++){
				string playername=(string)crrtPlayList[i].customProperties["pn"];
				ainamelist.Add(playername);
			}
		}
		
		// Team 1 takes the extra seat when maxPlayer is odd. For example, maxPlayer 3 gives team 1
		// (3+1)/2=2 seats and team 2 3/2=1 seat. A full or overfull team gives 0 or less, and the
		// >0 checks then add no AI.
		int num1=(PUNSingleton.maxPlayer+1)/2-playernum1;
		int num2=PUNSingleton.maxPlayer/2-playernum2;
		
		List<int> team1AIList=new List<int>();
		if (num1>0){
			for (int i=0; i<num1; i++){
				team1AIList.Add(1);
			}
		}
		
		List<int> team2AIList=new List<int>();
		if (num2>0){
			for (int i=0; i<num2; i++){
				team2AIList.Add(1);
			}
		}
		
		if (team1AIList!=null && team1AIList.Count>0){
			// The team id, -1 or -2, is stored as the AI's posid.
			GetAIDetail(team1AIList,0,num1,0,-1);
		}
		if (team2AIList!=null && team2AIList.Count>0){
			GetAIDetail(team2AIList,0,num2,0,-2);
		}
	}

	/// <summary>
	/// Each team's AI is tuned by the opposing team: team 1's IQ offsets, level budget and cup tier
	/// come from team2_wl and cuptier2, and team 2's from team1's values.
	/// </summary>
	public void Fill_AI(int team1_wl,int team2_wl, int playernum1, int playernum2, int cuptier1, int cuptier2, PhotonPlayer[] crrtPlayList){
		ainamelist=new List<string>();
		if (crrtPlayList!=null && crrtPlayList.Length>0){
			for (int i=0; i<crrtPlayList.Length; i++){
				string playername=(string)crrtPlayList[i].customProperties["pn"];
				ainamelist.Add(playername);
			}
		}
		
		int num1=(PUNSingleton.maxPlayer+1)/2-playernum1;
		int num2=PUNSingleton.maxPlayer/2-playernum2;
		
		List<int> team1AIList=new List<int>();
		if (num1>0){
			// Integer division truncates toward zero, so team2_wl 5 gives 2 and -3 gives -1.
			int team1deltaiq=(int)team2_wl/2;
			team1AIList=GetAIIQList(team1deltaiq,num1);
		}
		
		List<int> team2AIList=new List<int>();
		if (num2>0){
			int team2deltaiq=(int)team1_wl/2;
			team2AIList=GetAIIQList(team2deltaiq,num2);
		}
		
		if (team1AIList!=null && team1AIList.Count>0){
			GetAIDetail(team1AIList,team2_wl,num1,cuptier2,-1);
		}
		if (team2AIList!=null && team2AIList.Count>0){
			GetAIDetail(team2AIList,team1_wl,num2,cuptier1,-2);
		}
	}

	/// <summary>
	/// Clamps cup tier to 0..5 before it indexes the tier tables. The level budget is
	/// deltawl=teamwl+cuptier, shared out over playernum seats; a playernum of 0 builds no AI.
	/// </summary>
	private void GetAIDetail(List<int> AIIQList, int teamwl, int playernum, int cuptier, int teamid){
		cuptier=Mathf.Clamp(cuptier,0,5);

		if (playernum!=0){
			int deltawl=teamwl+cuptier;
			// Integer division, so deltawl 7 over 2 seats gives 3 each.
			int averagewl=deltawl/(playernum);
			
			for (int i=0; i<AIIQList.Count; i++){
				// IQ offsets -1, 0 and 1 map to IQManager.AI entries 0, 1 and 2.
				int curiq=AIIQList[i]+1;
				
				AIBehaviourBase tempai=new AIBehaviourBase{
					AIStatus=new AIStatusBase{},
					AIDoes=gamemanager.aiManager.IQManager.AI[curiq].AIDoes
				};
				
				AIHeroBase herobase=ChoseHero(cuptier);

				int curwl=averagewl;
				// Modes with a fixed level ignore the budget: Arena_1v1 uses J1v1_hl minus one,
				// and Pennon, Tug and Landlords 1v2 use their own table fields. Only the remaining
				// modes share out deltawl and clamp it.
				if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1){
					curwl=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v1_hl-1;
				}
				else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3){
					curwl=gamemanager.battlefieldBase.gamePlayHeroLevel.Pennon_hl;
				}
				else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3){
					curwl=gamemanager.battlefieldBase.gamePlayHeroLevel.Tug_hl;
				}
				else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2){
					curwl=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v2_2_hl;
				}
				else{
					if (i==AIIQList.Count-1){
						// The last AI takes the leftover so levels add up to deltawl, e.g. deltawl
						// 10 over 3 gives average 3, last gets 10-3*2=4. This assumes the count
						// here matches the playernum used for the average.
						curwl=deltawl-averagewl*(AIIQList.Count-1);
					}
					
					// Keeps the level inside the tier's deltaLevel range, shifted down by one, so
					// min 2 and max 6 allow 1..5.
					curwl=Mathf.Clamp(curwl,gamemanager.aiManager.HeroManager.AIHeroTierShared[cuptier].deltaLevel.min-1,gamemanager.aiManager.HeroManager.AIHeroTierShared[cuptier].deltaLevel.max-1);
				}
				
				// In the default mode the clamped hero level is also the base for the weapon
				// levels.
				tempai.AIDoes.NPC_TakingWeapon=GetWeaponList(cuptier,curwl);
				tempai.AIStatus=new AIStatusBase{
					iqIndex=AIIQList[i]+1,
					playerName=GetAIName(),
					heroid=herobase.heroID,
					herolevel=curwl,
					herooutlookid=getHeroOutlookId(herobase),
					weaponlist=tempai.AIDoes.NPC_TakingWeapon,
					posid=teamid
				};
				
				// Skill conditions come from the chosen hero's entry for the clamped tier.
				tempai.AIDoes.skillCond=herobase.aiHeroTierBase[cuptier].aiSkillCond;
				
				AIManagerSingleton.AI.AIs.Add(tempai);
			}
		}
	}

	/// <summary>
	/// Draws random names from NameManager until one is not in ainamelist, then reserves it.
	/// Random.Range with ints excludes the upper bound, so the index stays inside the array.
	/// </summary>
	string GetAIName(){
		string re = gamemanager.aiManager.NameManager[Random.Range(0,gamemanager.aiManager.NameManager.Length)];
		while(ainamelist.Contains(re)){
			re = gamemanager.aiManager.NameManager[Random.Range(0,gamemanager.aiManager.NameManager.Length)];
		}
		ainamelist.Add(re);
		return re;
	}

	/// <summary>
	/// Weighted roll over weapon sets: it sums each set's loot weight for the tier, draws rand in
	/// that range and takes the first set whose running sum exceeds rand. For example, weights 1
	/// and 3 with rand 0.5 give set 0, and rand 2.0 gives set 1.
	/// </summary>
	private TakingWeaponAttribute[] GetWeaponList(int cuptier, int baselevel){
		TakingWeaponAttribute[] re = new TakingWeaponAttribute[3];
		
		float max = 0.0f;
		for (int i = 0; i < gamemanager.aiManager.WeaponManager.AIWeapons.Length; i++) {
			max += gamemanager.aiManager.WeaponManager.AIWeapons[i].aiWeaponTierBase[cuptier].loot;
		}
		
		float rand = Random.Range(0, max);
		max = 0.0f;
		for (int i = 0; i < gamemanager.aiManager.WeaponManager.AIWeapons.Length; i++) {
			max += gamemanager.aiManager.WeaponManager.AIWeapons[i].aiWeaponTierBase[cuptier].loot;
			if (rand < max) {
				// A copy of the configured set, so the level writes below leave the shared weapon
				// setup and the other AIs' weapons as they are.
				re = System.Array.ConvertAll(gamemanager.aiManager.WeaponManager.AIWeapons[i].takingWeapon, w => new TakingWeaponAttribute{ObIndex=w.ObIndex, ObLevel=w.ObLevel});
				break;
			}
		}
		
		// Fixed-level modes give all three weapons the same level from the mode table. Landlords
		// 1v2 reads the J1v2_2_hl field here.
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1){
			re[0].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v1_wl-1;
			re[1].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v1_wl-1;
			re[2].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v1_wl-1;
		}
		else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Pennon_3v3){
			re[0].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.Pennon_wl;
			re[1].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.Pennon_wl;
			re[2].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.Pennon_wl;
		}
		else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Tug_3v3){
			re[0].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.Tug_wl;
			re[1].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.Tug_wl;
			re[2].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.Tug_wl;
		}
		else if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Landlords_1v2){
			re[0].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v2_2_hl;
			re[1].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v2_2_hl;
			re[2].ObLevel=gamemanager.battlefieldBase.gamePlayHeroLevel.J1v2_2_hl;
		}
		else{
			// Weapon 0 varies around baselevel by an int roll of -base/2 up to base/2-1, weapon 1
			// equals baselevel, and weapon 2 takes what brings the three to baselevel*3. Each
			// level is clamped to 0..11. For example, base 4 with roll -2 gives 2, 4 and 12-2-4=6.
			re[0].ObLevel = baselevel + Random.Range(-baselevel/2,baselevel/2);
			re[0].ObLevel=Mathf.Clamp(re[0].ObLevel,0,11);
			re[1].ObLevel = baselevel;
			re[1].ObLevel=Mathf.Clamp(re[1].ObLevel,0,11);
			re[2].ObLevel = baselevel*3 - re[0].ObLevel - re[1].ObLevel;
			re[2].ObLevel=Mathf.Clamp(re[2].ObLevel,0,11);
		}
		
		return re;
	}
	
	/// <summary>
	/// Turns the halved opposing win/loss (deltaiq) and the seat count into IQ offsets from -1 to
	/// 1: a positive deltaiq gives stronger AI and a negative one weaker AI. For example, 3 seats
	/// with deltaiq 2 give {0,1,1}. More than 3 seats always get all 1s, and num 0 or less returns
	/// an empty list.
	/// </summary>
	private List<int> GetAIIQList(int deltaiq, int num){
		List<int> iqList=new List<int>();
		if (num==1){
			if (deltaiq==0){
				iqList=new List<int>{0};
			}
			else if (deltaiq<0){
				iqList=new List<int>{-1};
			}
			else if (deltaiq>0){
				iqList=new List<int>{1};
			}
		}
		else if (num==2){
			if (deltaiq==0){
				// An int Random.Range(0,2) yields 0 or 1, so this is a coin flip between an
				// all-average team and a balanced mix.
				iqList=Random.Range(0,2)==0?new List<int>{0,0}:new List<int>{-1,1};
			}
			else if (deltaiq==-1){
				iqList=new List<int>{-1,0};
			}
			else if (deltaiq==1){
				iqList=new List<int>{1,0};
			}
			else if (deltaiq<-1){
				iqList=new List<int>{0,-1};
			}
			else if (deltaiq>1){
				iqList=new List<int>{1,1};
			}
		}
		else if (num==3){
			if (deltaiq==0){
				iqList=Random.Range(0,2)==0?new List<int>{0,0,0}:new List<int>{1,-1,0};
			}
			else if (deltaiq==-2){
				iqList=new List<int>{0,-1,-1};
			}
			else if (deltaiq==2){
				iqList=new List<int>{0,1,1};
			}
			else if (deltaiq==1){
				iqList=new List<int>{0,0,1};
			}
			else if (deltaiq==-1){
				iqList=new List<int>{0,0,-1};
			}
			else if (deltaiq<=-3){
				iqList=new List<int>{-1,-1,-1};
			}
			else if (deltaiq>=3){
				iqList=new List<int>{1,1,1};
			}
		}
		else if (num>3){
			iqList=new List<int>();
			for (int i=0; i<num; i++){
				iqList.Add(1);
			}
		}
		return iqList;
	}

	/// <summary>
	/// Weighted pick by showLoot for the tier that skips heroes with no tier data. It takes the
	/// first hero whose running sum reaches rand, and hero 0 if no hero matches.
	/// </summary>
	private AIHeroBase ChoseHero(int cuptier){
		int re = 0;
		
		float max = 0.0f;
		for (int i = 0; i < gamemanager.aiManager.HeroManager.AIHeros.Length; i++) {
			if (gamemanager.aiManager.HeroManager.AIHeros[i].aiHeroTierBase!=null && gamemanager.aiManager.HeroManager.AIHeros[i].aiHeroTierBase.Length!=0){
				max += gamemanager.aiManager.HeroManager.AIHeros[i].aiHeroTierBase[cuptier].showLoot;
			}
		}
		
		float rand = Random.Range(0, max);
		max = 0.0f;
		for (int i = 0; i < gamemanager.aiManager.HeroManager.AIHeros.Length; i++) {
			if (gamemanager.aiManager.HeroManager.AIHeros[i].aiHeroTierBase!=null && gamemanager.aiManager.HeroManager.AIHeros[i].aiHeroTierBase.Length!=0){
				max += gamemanager.aiManager.HeroManager.AIHeros[i].aiHeroTierBase[cuptier].showLoot;
				if (rand <= max) {
					re = i;
					break;
				}
			}
		}
		
		return gamemanager.aiManager.HeroManager.AIHeros[re];
	}
	
	/// <summary>
	/// The default look id is heroID*100+1, so hero 7 gives 701. A weighted roll over aiOutlookPool
	/// replaces it, and an empty pool keeps the default.
	/// </summary>
	private int getHeroOutlookId(AIHeroBase herobase){
		int re=herobase.heroID*100+1;
		
		float max=0.0f;
		for (int i=0; i<herobase.aiOutlookPool.Length; i++){
			max+=herobase.aiOutlookPool[i].loot;
		}
		
		float rand=Random.Range(0,max);
		max=0.0f;
		for (int i=0; i<herobase.aiOutlookPool.Length; i++){
			max+=herobase.aiOutlookPool[i].loot;
			if (rand<=max){
				re=herobase.aiOutlookPool[i].id;
				break;
			}
		}
		
		// A result of -1 means the rolled id has no list entry for this hero, so the default look
		// is used instead.
		if (gamemanager.OutlookIndex_To_ListIndex(herobase.heroID,re)==-1){
			re=herobase.heroID*100+1;
		}
		
		return re;
	}
}
