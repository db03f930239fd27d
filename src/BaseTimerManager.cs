/*
 * Runs one character's delayed state changes by polling absolute deadlines every frame instead of
 * using coroutines. Callers pass a future timestamp to a SetTimer_ method. Update compares each
 * stored deadline with the clock, runs the matching action on the root manager's animator, status,
 * effect or gameplay controllers, and then clears the deadline back to zero. A value of zero means
 * the timer is idle. InitialRootManager must be called before any timer can fire, because every
 * action goes through the stored root manager.
 */
using UnityEngine;
using ExitGames.Client.Photon;
public class BaseTimerManager : MonoBehaviour
{
#region Variable

	/// <summary>
	/// The only link to the other controllers. It is shared by every timer action and is assigned
	/// only through InitialRootManager.
	/// </summary>
	private BaseRootManager baseRootManager;

	public void InitialRootManager(BaseRootManager baseRootManager){
		this.baseRootManager = baseRootManager;
	}

	private const float timeToReverFromAlertState = 0.6f;

	private float timer_Alert;
	private float timer_RecoverFromAlert;
	private float timer_LookArround;
	private float timer_ForceShowUp;
	private float timer_revive;
	private Vector3 revive_pos;
	private Quaternion revive_rot;
	private float timer_hideMesh;
	private float timer_GetHit;
	private float timer_revivedSuper;
	private float timer_skill;
	public float timer_Skill{get{return timer_skill;} set{timer_skill = value;}}
	private float timer_Roll;
	private float timer_playMonsterPAAnim;
	public float timer_PlayMonsterPAAnim{get{return timer_playMonsterPAAnim;} set{timer_playMonsterPAAnim = value;}}
	private float timer_meleeAttackAnim;
	public float timer_MeleeAttackAnim{get{return timer_meleeAttackAnim;} set{timer_meleeAttackAnim = value;}}      
	#endregion

	#region Method
	void Start(){
		timer_Alert = 0;
		timer_LookArround = 0;
		timer_ForceShowUp = 0;
	}

	void Update()
	{
		if(Time.time > timer_Alert && timer_Alert != 0)
		{
			baseRootManager.animatorController.m_InAlerting = false;
			timer_Alert = 0;
		}

		if(Time.time > timer_RecoverFromAlert && timer_RecoverFromAlert != 0)
		{
			baseRootManager.statusController.RecoverFromAlertState();
			timer_RecoverFromAlert = 0;
		}

		if(Time.time > timer_LookArround && timer_LookArround != 0)
		{
			baseRootManager.animatorController.m_InLookingAround = false;
			timer_LookArround = 0;
		}

		// Unlike the other timers, this deadline is not cleared here. Once it has passed,
		// PlayerForceShowUp(false) runs every frame until a caller sets the timer back to zero.
		if(timer_ForceShowUp != 0)
		{
			if (Time.time >= timer_ForceShowUp) 
			{
				baseRootManager.statusController.PlayerForceShowUp(false);
			}
		}

		//revive
		if(timer_revive > 0)
		{
			// While connected, this deadline is checked against PhotonNetwork.time, cast to float.
			// Offline it is checked against Time.time. Callers must pass a deadline on the
			// matching clock. The hide-mesh, revived-super and skill timers follow the same rule,
			// while all other timers always use Time.time.
			bool a = (GamePlaySingleton.b_ConnectNetwork) ? (float) PhotonNetwork.time > timer_revive : Time.time > timer_revive;
			if(a)
			{
				timer_revive = 0;
				baseRootManager.gameplaymanager.RespawnPlayer(transform.root, revive_pos,revive_rot);
			}
		}

		if(timer_hideMesh > 0)
		{
			bool a = (GamePlaySingleton.b_ConnectNetwork) ? (float) PhotonNetwork.time > timer_hideMesh : Time.time > timer_hideMesh;
			if(a)
			{
				timer_hideMesh = 0;
				if(baseRootManager.m_CharacterMain)
				{
					baseRootManager.m_CharacterMain.gameObject.SetActive(false);
					// Besides hiding the character model, the whole object is moved 5 units down.
					this.transform.position += Vector3.down * 5;
				}
			}
		}

		if(timer_GetHit != 0)
		{
			if(Time.time > timer_GetHit)
			{
				timer_GetHit = 0;
				baseRootManager.effectController.GetHitVFX(false,0,0);
			}
		}

		if(timer_revivedSuper > 0)
		{
			bool a = (GamePlaySingleton.b_ConnectNetwork) ? (float) PhotonNetwork.time > timer_revivedSuper : Time.time > timer_revivedSuper;
			if(a)
			{
				// Ends the post-revive state by setting the status back to NORMAL, whatever the
				// status was at that moment.
				baseRootManager.characterstatus = FightingCharacterStatus.NORMAL;
				timer_revivedSuper = 0;
			}	
		}

		if(timer_skill > 0)
		{
			bool a = (GamePlaySingleton.b_ConnectNetwork) ? (float) PhotonNetwork.time > timer_skill : Time.time > timer_skill;
			if(a)
			{
				if(baseRootManager.characterstatus != FightingCharacterStatus.DEAD)
				{// Khi hết chiêu thì trở về bình thường. Nhưng khi đã chết mà hết chiêu nữa thì ko thể trở về bình thường được.
					baseRootManager.characterstatus = FightingCharacterStatus.NORMAL;
				}
				timer_skill = 0;
			}
		}

		if(Time.time > timer_Roll && timer_Roll != 0)
		{
			baseRootManager.b_inRolling = false;
			timer_Roll = 0;
		}

		if(Time.time > timer_playMonsterPAAnim && timer_playMonsterPAAnim != 0)
		{
			baseRootManager.animatorController.stopPlayDamageAnim();
			timer_playMonsterPAAnim = 0;
		}

		if(Time.time > timer_meleeAttackAnim && timer_meleeAttackAnim != 0)
		{
			baseRootManager.animatorController.StopMeleeAttackAnim();
			timer_meleeAttackAnim = 0;
		}
	}

	public void SetTimer_ForceShowUp(float timer)
	{
		timer_ForceShowUp = timer;
	}

	public void SetTimer_Revive(float timer, Vector3 v, Quaternion r)
	{
		timer_revive = timer;
		revive_pos = v;revive_rot = r;
	}

	public void SetTimer_HideMesh(float timer)
	{
		timer_hideMesh = timer;
	}

	public void SetTimer_LookArround(float timer)
	{
		timer_LookArround = timer;
	}

	public void SetTimer_Alert(float timer)
	{
		timer_Alert = timer;
		// Recovery always follows the end of alerting by 0.6 seconds. For example, a timer of 10.0
		// clears m_InAlerting after 10.0 and calls RecoverFromAlertState after 10.6.
		timer_RecoverFromAlert = timer_Alert + timeToReverFromAlertState;
	}

	/// <summary>
	/// Returns the stored deadline itself, not the time remaining. It returns 0 when no hit effect
	/// is pending.
	/// </summary>
	public float crrtTimer_GetHit()
	{
		return timer_GetHit;
	}

	public void SetTimer_GetHit(float timer)
	{
		timer_GetHit = timer;
	}

	public void SetTimer_RevivedSuper(float timer)
	{
		timer_revivedSuper = timer;
	}

	public void SetTimer_Roll(float timer)
	{
		timer_Roll = timer;
	}

	public void SetTimer_PlayMonsterPAAnim(float timer)
	{
		timer_playMonsterPAAnim = timer;
	}

	public void SetTimer_PlayMeleeAttackAnim(float timer)
	{
		timer_meleeAttackAnim = timer;
	}
	#endregion
}
