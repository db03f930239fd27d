/*
 * Drives a boss character's state and movement each frame. It starts asleep, is woken through
 * BossAwake, and while fighting or crazy keeps a skill group selected and turns to face the attack
 * or moving target. HP thresholds trigger one-time special animations, which set the BREAKING
 * state and halt path steering. MoveTo starts either a jump, moved by hand along a
 * rising-then-falling arc, or a straight rush at run speed; both stop path steering every frame
 * while their flag is set. On a networked master client, awake and special animations go through
 * the root manager's transmit calls instead of being applied here.
 */
using UnityEngine;

public class BossStateController : MonoBehaviour
{
	public BossStatus bossstatus;

	[HideInInspector]
	public bool b_facingToAtkTarget=false;

	[HideInInspector]
	public bool b_facingToMovTarget=false;

    public float InitialMoveSpeed;

	private ROOTBossManager rootbossmanager;

	[HideInInspector]
	public bool b_inRushing=false;

	public bool b_inJumping=false;


    #region 跳跃特效参数
    private Vector3 v_jumpTargetPosition;
    private float jumpSpeedHorizontal=0;
    private float jumptimer=0;

    #endregion
	private Apex.Steering.Components.HumanoidSpeedComponent humanSpeed;

	private Apex.Steering.Components.SteerForPathComponent steerforpath;

	[SerializeField,Header("===============用来调整跳跃滞空时间：数越大，在空中的时间越长，（默认空中时间3秒）")]
	public float jumpInAirTime=2;
	public float tempJumpDelta=3;


	/// <summary>
	/// Must run before anything else, since Update does nothing while rootbossmanager is null. The
	/// steering components are cached only if one exists under the root.
	/// </summary>
	public void InitialStatus()
	{
		rootbossmanager= transform.root.GetComponent<ROOTBossManager>();

		if(transform.root.GetComponentInChildren<Apex.Steering.Components.HumanoidSpeedComponent>())
		{
			humanSpeed= transform.root.GetComponentInChildren<Apex.Steering.Components.HumanoidSpeedComponent>();
		}

		if(transform.root.GetComponentInChildren<Apex.Steering.Components.SteerForPathComponent>())
		{
			steerforpath= transform.root.GetComponentInChildren<Apex.Steering.Components.SteerForPathComponent>();
		}
	
		rootbossmanager.m_FiringTarget.gameObject.SetActive(false);

		bossstatus= BossStatus.SLEEP;

		rootbossmanager.bossanimatorhandler.Anim_Sleep();
	}



	#region 更新状态
	void Update()
	{
		if(rootbossmanager==null)
		{
			return;
		}

		// A dead boss, a dead character or a finished match halts all per-frame work, including a
		// jump or rush in progress.
		if(bossstatus==BossStatus.DEAD||rootbossmanager.characterstatus==FightingCharacterStatus.DEAD||PUNSingleton.multipleGameStatus==FightingGameStatus.Finished)
		{
			return;
		}

		rootbossmanager.bossanimatorhandler.animator.SetBool("b_InCrazy",bossstatus==BossStatus.CRAZY);
		
		if(rootbossmanager.bossanimatorhandler!=null)
		{
			// Only the first unplayed entry at or above the current HP fires each frame. With HP
			// 40 and unplayed entries at 70 then 50, the 70 entry fires this frame and the 50
			// entry fires next frame.
			foreach(PlayAnimBaseHP a in rootbossmanager.bossanimatorhandler.playAnimBaseHp)
			{
				if((float)rootbossmanager.characterdamagecontroller.ObHP<=a.HP&&!a.b_played)
				{
					PlaySpecialAnim(a);
				
					break;
				}			
			}
		}
	
		#region BOSS切换技能组
		if(rootbossmanager.attackTargetActor!=null)
		{
			if(rootbossmanager.attackTargetActor.b_IamReallyDead)
			{
				rootbossmanager.bosstargethandler.SelectAttackTargetActorLocally();
			}

			if(bossstatus==BossStatus.FIGHTING||bossstatus==BossStatus.CRAZY)
			{
				rootbossmanager.bossskillhandler.SelectSkillGroup(bossstatus);

				// If both facing flags are set, the moving-target LookAt runs second and wins.
				if(b_facingToAtkTarget&&!b_inJumping&&!b_inRushing)
				{
					rootbossmanager.m_FacingMain.LookAt(new Vector3(rootbossmanager.attackTargetActor.m_Character.position.x,rootbossmanager.m_Character.position.y,rootbossmanager.attackTargetActor.m_Character.position.z));
				}

				if(b_facingToMovTarget&&!b_inJumping&&!b_inRushing)
				{
					rootbossmanager.m_FacingMain.LookAt(new Vector3(rootbossmanager.m_MovingTarget.position.x,rootbossmanager.m_Character.position.y,rootbossmanager.m_MovingTarget.position.z));
				}
			}
		}
		#endregion


		// While jumping, steering is stopped every frame so it does not fight the manual
		// Translate. This class never clears b_inJumping.
		if(b_inJumping)
		{
			rootbossmanager.m_MovingTarget.gameObject.SetActive(true);	

			rootbossmanager.m_MovingTarget.position=v_jumpTargetPosition;

			steerforpath.Stop();

		
			rootbossmanager.m_Character.LookAt(new Vector3(v_jumpTargetPosition.x,rootbossmanager.m_Character.position.y,v_jumpTargetPosition.z));

			jumptimer+=Time.deltaTime;
		
			// Vertical speed per second: positive until jumptimer reaches half of jumpInAirTime,
			// then negative, so the boss rises then falls. With jumpInAirTime 2 and tempJumpDelta
			// 3 it is 3 at the start, 0 at 1 s and -3 at 2 s.
			var delta=(jumpInAirTime*0.5f-jumptimer)*tempJumpDelta;
		
			// Translate works in local space, so z is toward the landing point the character was
			// just turned to face. Vertical movement sums to zero over jumpInAirTime, so the boss
			// lands back at its starting height.
			rootbossmanager.m_Character.Translate(new Vector3(0,delta*Time.deltaTime,jumpSpeedHorizontal*Time.deltaTime));
		}
		
		else
		{
			rootbossmanager.m_MovingTarget.gameObject.SetActive(false);
		}
		
		
		// The rush moves straight forward at runSpeed until StopSteerable clears b_inRushing.
		if(b_inRushing)
		{
			steerforpath.Stop();
			
			rootbossmanager.m_Character.Translate(new Vector3(0,0,GetCurrentMoveSpeed()*Time.deltaTime));
		}
	}
	#endregion

	#region 开始Awake
	public void BossAwake()
	{
		if(GamePlaySingleton.b_ConnectNetwork&&PhotonNetwork.isMasterClient)
		{
			rootbossmanager.TransmitBossAwake();
		}
		else
		{
			BossAwakeLocally();
		}
	}

	public void BossAwakeLocally()
	{
		// Prevents the awake animation and effects from replaying, and keeps a dead boss from
		// waking.
		if(bossstatus!=BossStatus.AWAKE&&bossstatus!=BossStatus.DEAD)
		{
			bossstatus= BossStatus.AWAKE;

			rootbossmanager.bossanimatorhandler.Anim_Awake();

			rootbossmanager.bosseffecthandler.SpawnOnBossAwake();
		}


	}
	#endregion
	#region 播放特殊动作
    void PlaySpecialAnim(PlayAnimBaseHP p)
	{
		if(GamePlaySingleton.b_ConnectNetwork&&PhotonNetwork.isMasterClient)
		{
			rootbossmanager.TransmitPlaySpecialAnim(p.AnimName);
		}
		else
		{
			PlaySpeAnimLocally(p.AnimName);
		}

		// Marked as played on both paths, so each entry fires at most once.
		p.b_played=true;
	}

	public void PlaySpeAnimLocally(string name)
	{
		if(name=="IntoCrazy")
		{
			rootbossmanager.bosseffecthandler.SpawnOnBossCrazy();
		}

		// Snapping the moving target to the boss's current position keeps steering from heading
		// back to an old destination.
		bossstatus= BossStatus.BREAKING;
		rootbossmanager.bossanimatorhandler.forceBreakingAnim= name;
		rootbossmanager.bossanimatorhandler.Anim_Special(name);

		steerforpath.Stop();
		rootbossmanager.m_MovingTarget.position= rootbossmanager.m_Character.position;
	}
	#endregion

	/// <summary>
	/// Fetches the speed component on first use if InitialStatus did not find it.
	/// </summary>
	public float GetCurrentMoveSpeed()
	{
		if(!humanSpeed)
		{
			humanSpeed= transform.root.GetComponentInChildren<Apex.Steering.Components.HumanoidSpeedComponent>();
		}

		return humanSpeed.runSpeed;
	}

	public void OverrideMoveSpeed(float speed,bool abs)
	{
		if(!humanSpeed)
		{
			humanSpeed= transform.root.GetComponentInChildren<Apex.Steering.Components.HumanoidSpeedComponent>();
		}

		// When abs is true, speed is an absolute value. Otherwise it multiplies InitialMoveSpeed:
		// with InitialMoveSpeed 4 and speed 1.5 both speeds become 6, and speed 1 restores them to
		// 4.
		if(abs)
		{
			humanSpeed.walkSpeed=speed;
			humanSpeed.runSpeed=speed;
			humanSpeed.SetPreferredSpeed(speed);
		}
		else
		{
			//增益和恢复
			
			if(humanSpeed.runSpeed!=InitialMoveSpeed*speed)
			{
				humanSpeed.runSpeed=InitialMoveSpeed*speed;
			}	
			
			if(humanSpeed.walkSpeed!=InitialMoveSpeed*speed)
			{
				humanSpeed.walkSpeed=InitialMoveSpeed*speed;
			}

			humanSpeed.SetPreferredSpeed(InitialMoveSpeed*speed);
		}
	}

	public void MoveTo(Vector3 position,BossMoveType movetype)
	{
		rootbossmanager.m_MovingTarget.position= position;

		if(movetype==BossMoveType.Jump)
		{
			rootbossmanager.m_FacingMain.localRotation= Quaternion.identity;

			jumptimer=0;
			b_inJumping=true;
			v_jumpTargetPosition= position;

            float distance = Vector3.Distance(rootbossmanager.m_Character.position, position);
                // Spreads the distance over the air time: 10 units with jumpInAirTime 2 gives 5
                // units per second.
                jumpSpeedHorizontal = distance / jumpInAirTime;
		}
		
		else if(movetype==BossMoveType.MoveTo)
		{
			steerforpath.Stop();
			
			b_inRushing=true;
			
			rootbossmanager.m_FacingMain.localRotation= Quaternion.identity;

            // The rush faces the attack target, not the position argument, which only moves the
            // moving target.
            rootbossmanager.m_Character.LookAt(new Vector3(rootbossmanager.attackTargetActor.m_Character.transform.position.x,rootbossmanager.m_Character.position.y,rootbossmanager.attackTargetActor.m_Character.transform.position.z));
		}
	}
    	
	/// <summary>
	/// Ends a rush only; it does not affect b_inJumping.
	/// </summary>
	public void StopSteerable()
	{
		steerforpath.Stop();
		
		b_inRushing=false;
	}
}
