/*
 * Periodically chooses an attack target for an AI character and stores it in its
 * ROOTPlayerManager's m_LockingTarget. Start sets a random first scan delay and picks a rescan
 * interval from the battle type and AI_IQ. After that, Update runs a scan each time the interval
 * passes, unless the match is Finished. A scan first decides whether to keep, drop or keep chasing
 * the current lock. It then takes the first shared strong target of the opposing side, or else the
 * nearest qualifying actor or LittleAnimalTargetHandler within view length.
 */
using UnityEngine;

public class AIViewHandler: MonoBehaviour {

	private ROOTPlayerManager rootplaymanager;
	public float timer_scane;
	/// <summary>
	/// Seconds between scans, taken from one of the three rate_IQ fields in Start.
	/// </summary>
	public float rate;
	public float rate_IQ_1 = 2f;
	public float rate_IQ_2 = 1.5f;
	public float rate_IQ_3 = 1f;
	
	// Use this for initialization
	void Start () {
		rootplaymanager = (ROOTPlayerManager)transform.root.GetComponent<ROOTPlayerManager>();
		// The first scan comes 0.5 to 2 seconds after Start, so characters spawned together do not
		// all scan on the same frame.
		float sstime = Random.Range(0.5f,2f);
		timer_scane = Time.time + sstime;

		rate = rate_IQ_1;
		// Casual_Career shortens the first delay to 0.1 to 0.5 seconds and uses the fastest
		// default rate.
		if(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Casual_Career){
			sstime = Random.Range(0.1f, 0.5f);
			timer_scane = Time.time + sstime;
			rate = rate_IQ_3;
		}
		
		// AI_IQ overrides the choice above: 2 gives rate_IQ_3 (1s by default) and 1 gives
		// rate_IQ_2 (1.5s). Any other value keeps the earlier rate, so IQ 0 in Casual_Career still
		// scans every 1s.
		if(rootplaymanager.AI_IQ== 2){ rate = rate_IQ_3; }
		else if(rootplaymanager.AI_IQ == 1){ rate = rate_IQ_2; }
	}
	
	// Update is called once per frame
	void Update () {
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.Finished){ return; }

		// A timer_scane of 0 means scanning is off; otherwise the next scan is scheduled rate
		// seconds after this one.
		if(Time.time > timer_scane && timer_scane != 0){
			StartAutoSelectAttackTarget();
			timer_scane = Time.time + rate;
		}
	}

	private void StartAutoSelectAttackTarget(){
		// Reset on every scan, so it is true only when this scan decides below to keep chasing a
		// weakened target.
		rootplaymanager.b_ForceChaseTarget = false;

		if(rootplaymanager.b_IamReallyDead || rootplaymanager.characterstatus == FightingCharacterStatus.DEAD || PUNSingleton.multipleGameStatus == FightingGameStatus.Finished){ return; }

		//Losing T F
		if(rootplaymanager.m_LockingTarget != null && rootplaymanager.m_LockingTarget.root.GetComponent<Actor>()){
			ROOTPlayerManager c_unit = rootplaymanager.m_LockingTarget.root.GetComponent<ROOTPlayerManager>() as ROOTPlayerManager;
			if(c_unit != null){
				if(c_unit.characterstatus == FightingCharacterStatus.DEAD){ rootplaymanager.m_LockingTarget = null;}
				else if(c_unit.damagemanager.ObHP > 0 && c_unit.damagemanager.ObHP <= rootplaymanager.damagemanager.ObHP/2f) { //低血判斷
					if(PlayerSingleton.antiplayerbasedata.crrtcuptie > 5 || rootplaymanager.AI_IQ == 2){ //膽識5以上，敢繼續追
						rootplaymanager.b_ForceChaseTarget = true; return;
					}
				}

				// A hidden target is dropped unless this character can track through walls or fire
				// into cover.
				if(c_unit.b_IamUnderCovered && !c_unit.b_forceShowUp && !rootplaymanager.npctargethandler.whatICan.b_IgnoreWallTrack && !rootplaymanager.npctargethandler.whatICan.b_ICanFireToCao){
					rootplaymanager.m_LockingTarget = null;
				}
			}
		}

		Transform NormalTarget = null;
		//==============================
		if(AIManagerSingleton.AI != null && AIManagerSingleton.AI.AIs != null && AIManagerSingleton.AI.AIs.Count > 0){
			// Only the first entry of the opposite side's strong-target list is used, and only
			// while the AI list is non-empty.
			if(rootplaymanager.playerFightStatus.playerstatus.m_rootTag == "Enemy" && AIManagerSingleton.AI_StrongTarget_Friend != null && AIManagerSingleton.AI_StrongTarget_Friend.Count > 0){
				NormalTarget = AIManagerSingleton.AI_StrongTarget_Friend[0];
			}
			else if(rootplaymanager.playerFightStatus.playerstatus.m_rootTag == "Friend" && AIManagerSingleton.AI_StrongTarget_Enemy != null && AIManagerSingleton.AI_StrongTarget_Enemy.Count > 0){
				NormalTarget = AIManagerSingleton.AI_StrongTarget_Enemy[0];
			}
		}
		if(NormalTarget == null){
			// Each accepted candidate shrinks viewLength to its own distance, so later candidates
			// must be nearer and the loop ends with the nearest one.
			float viewLength = rootplaymanager.npctargethandler.whatICan.ViewLength;

			if(rootplaymanager.gameplaymanager.m_actors != null){
			for(int i = 0; i < rootplaymanager.gameplaymanager.m_actors.Count; i++){
				if(rootplaymanager.gameplaymanager.m_actors[i] == null) { continue; }
				float distanceToTargetObjectI = Vector3.Distance(rootplaymanager.m_Character.position, rootplaymanager.gameplaymanager.m_actors[i].m_Character.transform.position);
				bool b_distanceValue = false;
				// In Escape_ChickenDinner every other actor is a candidate regardless of tag; in
				// other modes only actors with a different tag qualify.
				bool b_ExplodeRake = PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner && rootplaymanager.gameplaymanager.m_actors[i] != rootplaymanager;
				bool b_NormalFight = PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner && rootplaymanager.gameplaymanager.m_actors[i].tag != rootplaymanager.tag;
				if(b_ExplodeRake || b_NormalFight){ b_distanceValue = true; }

				if(distanceToTargetObjectI < viewLength && b_distanceValue && !rootplaymanager.gameplaymanager.m_actors[i].b_IamReallyDead && rootplaymanager.gameplaymanager.m_actors[i].characterstatus != FightingCharacterStatus.DEAD){
					// Arena_1v1 ignores cover entirely.
					if(PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_1v1){
						NormalTarget = rootplaymanager.gameplaymanager.m_actors[i].m_Character.transform;
						viewLength = distanceToTargetObjectI;
					}
					else {
						// Since && binds tighter than ||, an actor qualifies if it is visible (not
						// under cover, or forced to show), or if it is under cover and firing
						// while this character can fire into cover.
						if(rootplaymanager.npctargethandler.whatICan.b_ICanFireToCao && rootplaymanager.gameplaymanager.m_actors[i].b_IamUnderCovered && rootplaymanager.gameplaymanager.m_actors[i].b_inFiring
						   || (!rootplaymanager.gameplaymanager.m_actors[i].b_IamUnderCovered || rootplaymanager.gameplaymanager.m_actors[i].b_forceShowUp)){
							NormalTarget = rootplaymanager.gameplaymanager.m_actors[i].m_Character.transform;
							viewLength = distanceToTargetObjectI;
						}
					}
				}
			}
			}
			//===========
			if(FindObjectOfType(typeof(LittleAnimalTargetHandler))){
			// Enemy animals that pass DoDamageCheck are compared against the same shrinking
			// viewLength, so one wins only if it is nearer than the best actor.
			LittleAnimalTargetHandler[] player_little = (LittleAnimalTargetHandler[])FindObjectsOfType(typeof(LittleAnimalTargetHandler));
			for(var j = 0; j < player_little.Length; j++){
				if(player_little[j].transform.root.tag != rootplaymanager.tag && player_little[j].GetComponent<Damage>().DoDamageCheck(rootplaymanager.m_FacingMain.gameObject)){
					float distanceToTargetObjectJ = Vector3.Distance(rootplaymanager.m_Character.position, player_little[j].transform.position);
					if(distanceToTargetObjectJ < viewLength){
						NormalTarget = player_little[j].transform;
						viewLength = distanceToTargetObjectJ;
					}
				}
			}
			}
		}
		//=========

		if(NormalTarget != null && rootplaymanager.m_LockingTarget != NormalTarget){ rootplaymanager.m_LockingTarget = NormalTarget; }
	}

}
