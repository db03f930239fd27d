/*
 * Detects what surrounds a character, each frame and on trigger entry, and reports it to the
 * character's root manager. Update first recomputes bush cover from distances to the m_CaoControl
 * entries, which also changes those entries' team state and sets b_IamUnderCovered. It then checks
 * arrival at the moving target, pushes the cover state to the effect controller, and ends a Boss
 * jump once the Boss falls to ground level. OnTriggerEnter sends each collider to the item, hero,
 * NPC/AI, target, death box and scene prop handlers, which derived detectors can override. All of
 * it relies on baseRootManager having been set through InitialRootManager.
 */
using UnityEngine;

public class BaseCollisionDetector : BaseDetector {

	/// <summary>
	/// One flag per m_CaoControl entry, true while this character is inside that entry's 9-unit
	/// range, so the leave branch runs once per exit and not every frame; the array is sized from
	/// the entry count on first use.
	/// </summary>
	bool[] switchers_InBush;

	void Update()
	{
		// Runs before the effect controller call below, so that call sees this frame's cover
		// value.
		DetectBrushArround();

		DetectMyMovingTargetDistance();

		if (baseRootManager.effectController)
		{
			// A forced show-up overrides cover, so a hidden character that bumped an enemy is
			// drawn visible.
			baseRootManager.effectController.UnderCoveredOrNot(baseRootManager.b_IamUnderCovered && !baseRootManager.b_forceShowUp);
		}

		if (baseRootManager.playerSpecies == Species.Boss)
		{
			if (baseRootManager.movementController.b_inJumping)
			{
				// Once the Boss reaches or passes ground level, this clears the jump flag and
				// snaps y to 0 so the Boss does not stay below ground.
				if (baseRootManager.m_CharacterMain.transform.position.y <= 0.0f)
				{
					baseRootManager.movementController.b_inJumping = false;
					baseRootManager.m_CharacterMain.transform.position = new Vector3(baseRootManager.m_CharacterMain.transform.position.x, 0.0f, baseRootManager.m_CharacterMain.transform.position.z);
				}
			}
		}
	}

	void DetectMyMovingTargetDistance()
	{
		if (baseRootManager && baseRootManager.m_MovingTarget)
		{
			var _distance = Vector3.Distance(baseRootManager.m_CharacterMain.transform.position, baseRootManager.m_MovingTarget.position);

			// Adds a one-unit margin to the path arrival distance: with arrivalDistance 2, the
			// target counts as reached at 3 units or less. This check runs every frame, so
			// OnHitMyMovingTarget fires on each frame spent in range.
			if (_distance <= baseRootManager.movementController.SteerForPath.arrivalDistance+1.0f)
			{
				OnHitMyMovingTarget();
			}
		}
	}
	
	public virtual void DetectBrushArround()
	{
		// _tmp becomes true when any entry lies within 3.5 units, and closestCaoID keeps the first
		// such index in array order, not the nearest one.
		bool _tmp = false;
		int closestCaoID = -1;
		
		if(baseRootManager.gameplaymanager != null && baseRootManager.gameplaymanager.m_CaoControl != null)
		{
			for(int j=0;j<baseRootManager.gameplaymanager.m_CaoControl.Length;j++)
			{
				if(baseRootManager.gameplaymanager.m_CaoControl[j] != null)
				{
					if(Vector3.Distance(baseRootManager.m_CharacterMain.transform.position, baseRootManager.gameplaymanager.m_CaoControl[j].transform.position) < 3.5f)
					{
						_tmp = true;
						closestCaoID = j;
						break;
					}
				}
			}
			
			// While _tmp holds, every entry within 9 units is claimed, so standing in one bush
			// also affects nearby ones.
			if(baseRootManager.gameplaymanager.m_CaoControl != null && baseRootManager.gameplaymanager.m_CaoControl.Length > 0)
			{
				if (switchers_InBush == null)
				{
					switchers_InBush = new bool[baseRootManager.gameplaymanager.m_CaoControl.Length];
				}

				for(int i=0;i<baseRootManager.gameplaymanager.m_CaoControl.Length;i++)
				{
					// Returning here skips the b_IamUnderCovered update at the end, so a
					// Chicken_King NPC keeps its previous value.
					if (baseRootManager.playerSpecies == Species.Chicken_King && baseRootManager.playerType == PlayerType.NPC)
					{
						return;
					}

					if(baseRootManager.gameplaymanager.m_CaoControl[i] != null)
					{
						// Team tag from the seat id: m_posid 0 gives 1, and m_posid 1 gives 0.
						int mytemptag = (int)(baseRootManager.playerFightStatus.playerstatus.m_posid+1)%2;

						if(Vector3.Distance(baseRootManager.m_CharacterMain.transform.position, baseRootManager.gameplaymanager.m_CaoControl[i].transform.position) < 9.0f && (_tmp))
						{
							switchers_InBush[i] = true;

							// An unowned entry (-1) takes this team's tag, and one owned by the
							// other team becomes 2, shared; entries already at 2 or at this team's
							// tag are left alone. With more than one networked player the change
							// goes through TurnToTransparent; otherwise Turn applies it locally.
							if(baseRootManager.gameplaymanager.m_CaoControl[i].tookenTeamId == -1)
							{
								if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
									baseRootManager.gameplaymanager.m_CaoControl[i].TurnToTransparent(true, mytemptag, baseRootManager.gameplaymanager);
								else
									baseRootManager.gameplaymanager.m_CaoControl[i].Turn(true, mytemptag);
							
							}else if(baseRootManager.gameplaymanager.m_CaoControl[i].tookenTeamId != 2 && baseRootManager.gameplaymanager.m_CaoControl[i].tookenTeamId != mytemptag)
							{
								if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
									baseRootManager.gameplaymanager.m_CaoControl[i].TurnToTransparent(true, 2, baseRootManager.gameplaymanager);
								else
									baseRootManager.gameplaymanager.m_CaoControl[i].Turn(true, 2);
							}
						}

						else if (switchers_InBush[i])
						{
							// On leaving, an entry owned by this team is released to -1, and a
							// shared one (2) goes back to the other team: mytemptag 1 gives 0.
							switchers_InBush[i] = false;

							if(baseRootManager.gameplaymanager.m_CaoControl[i].tookenTeamId == mytemptag)
							{
								if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
									baseRootManager.gameplaymanager.m_CaoControl[i].TurnToTransparent(false, -1, baseRootManager.gameplaymanager);
								else
									baseRootManager.gameplaymanager.m_CaoControl[i].Turn(false, -1);
							
							}else if(baseRootManager.gameplaymanager.m_CaoControl[i].tookenTeamId == 2)
							{
								if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
									baseRootManager.gameplaymanager.m_CaoControl[i].TurnToTransparent(false, (mytemptag+1)%2, baseRootManager.gameplaymanager);
								else
									baseRootManager.gameplaymanager.m_CaoControl[i].Turn(false, (mytemptag+1)%2);
							}
						}
					}
				}
			}
		}

		if (baseRootManager.gameplaymanager != null && closestCaoID != -1)
		{
			int hisTempTag = baseRootManager.gameplaymanager.m_CaoControl[closestCaoID].tookenTeamId;

			// Cover is lost when the first close entry belongs to anyone else, including the
			// shared value 2. For example, with mytemptag 0 and tookenTeamId 2 the tags differ, so
			// _tmp turns false.
			if (hisTempTag != -1)
			{
				if (hisTempTag != (baseRootManager.playerFightStatus.playerstatus.m_posid + 1) % 2)
				{
					_tmp = false;
				}
			}
		}

		// The invisibility skill gives cover whether or not the character is near a bush.
		baseRootManager.b_IamUnderCovered = (_tmp || baseRootManager.b_Skill_ForceInvisiable);
		
	}

	void OnTriggerEnter(Collider collision)
	{
		// These checks are not exclusive, so one collider can pass through several handlers in
		// this order.
		if(baseRootManager && collision.transform.GetComponent<ItemBase>())
		{
			OnHitItemSkillBase(collision);
		}
		
		if(baseRootManager && baseRootManager.playerType == PlayerType.MAIN && !baseRootManager.b_IamAI)
		{
			OnHeroHit(collision);
		}

		if(baseRootManager)
		{
			if (baseRootManager.playerType == PlayerType.NPC || baseRootManager.b_IamAI)
			{
				OnNPCAndAIHit(collision);
			}
		}


		if (baseRootManager.playerSpecies != Species.Monster)
		{
			// Matches only when the collider's parent transform is the moving target itself.
			if (collision.transform.parent == baseRootManager.m_MovingTarget)
			{
				OnHitMyMovingTarget();
			}
		}

		if (collision.transform.name == "All_DeadBox")
		{
			OnHitDieBox();
		}

		if(collision.transform.GetComponent<ScenePropDamage>())
		{
			OnHitScenePropDamage(collision);
		}

	}

	public virtual void OnHitItemSkillBase(Collider collision)
	{
		// A hit counts only when the item's own check accepts this object and the character is not
		// dead. In networked play the item id is sent to peers; offline it is applied directly.
		if (collision.transform.GetComponent<ItemBase>().DoDamageCheck(gameObject) && baseRootManager.characterstatus != FightingCharacterStatus.DEAD)
		{
			ItemBase iitem = collision.transform.GetComponent<ItemBase>();
			if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
			{
				baseRootManager.transmitController.TransmitHitOnItemProps(iitem.id);
			}
			else
			{
				baseRootManager.objectsOnBodyController.ItemHittedLocally(iitem.id, true);
			}
		}
	}

	public virtual void OnHeroHit(Collider collision)
	{
		if(collision.transform.CompareTag("Player") && collision.transform.root.GetComponent<BaseRootManager>())
		{							
			BaseRootManager hisroot = collision.transform.root.GetComponent<BaseRootManager>();
			
			if(hisroot.playerType == PlayerType.NPC)
			{
				if (baseRootManager.damageController) baseRootManager.damageController.ApplyForceDamageWithoutOwnerID(100);//这里的100不是伤害值，而是代表数量
			}
			
			// Only bush cover is broken here: skill invisibility holds, and a teammate with the
			// same m_rootTag does not reveal the character.
			if(baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable && baseRootManager.playerFightStatus.playerstatus.m_rootTag != hisroot.playerFightStatus.playerstatus.m_rootTag)
			{
				baseRootManager.statusController.PlayerForceShowUp(true);//就算在草丛里，hero碰撞到敌方，就会显示出来
			}
		}
	}

	public virtual void OnNPCAndAIHit(Collider collision)
	{
		// A flag handler with m_belongFriend 0 acts as a healing spring; other colliders fall
		// through to the player checks.
		if(collision.transform.GetComponent<Career_FlagHandler>() && collision.transform.GetComponent<Career_FlagHandler>().m_belongFriend == 0)
		{
			baseRootManager.statusController.StandOnSpringTillFullHP();//npc 踩到加血泉会回血
		}
		else if(collision.transform.CompareTag("Player") && collision.transform.root.GetComponent<BaseRootManager>())
		{
			BaseRootManager hisroot = collision.transform.root.GetComponent<BaseRootManager>();

			// Self-destruct needs a differing tag, the b_IExplore ability and a MAIN target; it
			// applies 10000 to this character and ExploreDamage to the hero.
			if(hisroot.transform.root.tag!=baseRootManager.transform.tag && baseRootManager.targetController.whatICan.b_IExplore && hisroot.playerType == PlayerType.MAIN)
			{
				//自毁,造成自己的碰撞伤害，同时炸到主角的时候，会会对主角造成巨大伤害
				baseRootManager.damageController.ApplyForceDamageWithoutOwnerID(10000);
					
				if (hisroot.damageController) hisroot.damageController.ApplyForceDamageWithoutOwnerID(baseRootManager.targetController.whatICan.ExploreDamage);

				if (collision.transform.GetComponent<Rigidbody>())
				{
					// Pushes the hero's rigidbody with force 2000 from this character's position,
					// with radius 2 and upward modifier 3.
					collision.transform.GetComponent<Rigidbody>().AddExplosionForce(2000.0f, transform.position, 2.0f, 3.0f);
				}
			}
			else if (hisroot.playerType == PlayerType.MAIN)
			{
				if (baseRootManager.b_IamUnderCovered && !baseRootManager.b_Skill_ForceInvisiable && baseRootManager.playerFightStatus.playerstatus.m_rootTag != hisroot.playerFightStatus.playerstatus.m_rootTag)
				{
					baseRootManager.statusController.PlayerForceShowUp(true);
				}
			}
		}
	}

	public virtual void OnHitMyMovingTarget()
	{
		// Only Robot-controlled characters move on to the next patrol node; others ignore arrival.
		if (baseRootManager.controlType == ControlType.Robot)
		{
			baseRootManager.targetController.GoToNextPatrolNode();
		}
	}

	public virtual void OnHitDieBox()
	{
		// Kills the character outright, passing -1 for both ids.
		baseRootManager.damageController.TransmitGetKilled_FromAllKindOfApplyDamage(-1,-1); 
	}

	public virtual void OnHitScenePropDamage(Collider collision)
	{
		// Expects the prop's collider to also carry a BulletBaseManager that supplies damage,
		// owner and type; the damage is truncated to int.
		BulletBaseManager bulletManager = collision.transform.GetComponent<BulletBaseManager>();

		if (baseRootManager.damageController)
		{
			baseRootManager.damageController.ApplyDamage_ByOilBucket((int)bulletManager.damageBase.Damage, bulletManager.Owner, bulletManager.damageType);
		}
	}

}
