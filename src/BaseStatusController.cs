/*
 * Drives a character's per-frame behaviour while a match is running. Start caches the facing
 * rotation, and each Update calls the Inherit_Update hook, then PlayerInputUpdate or RobotAIUpdate
 * depending on control type. Frames during Finished, NONE or CountDown are skipped, and a dead
 * character only has its steering stopped.
 */
using UnityEngine;
using Type = System.Type;

public class BaseStatusController : BaseController {

	/// <summary>
	/// Local rotation of the facing object as captured in Start.
	/// </summary>
	protected Quaternion m_OriginalRotation;
	public RobotStatus_DoWhatController RobotCanDo;
	public Vector3 fixedTranslate = Vector3.down * 100;

    void Start()
    {
		m_OriginalRotation = baseRootManager.m_FacingMain.transform.localRotation;
		Inherit_Start();
    }

	void Update()
    {
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished || PUNSingleton.multipleGameStatus == FightingGameStatus.NONE || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown) {
			return;
		}
		if (baseRootManager.characterstatus == FightingCharacterStatus.DEAD || baseRootManager.b_IamReallyDead==true) {
			baseRootManager.movementController.StopSteerable();
			return;
		}
		Inherit_Update();
		if (baseRootManager.controlType == ControlType.Player) {
			PlayerInputUpdate();
		} else if (baseRootManager.controlType == ControlType.Robot) {
			RobotAIUpdate();
        }
    }

	void FixedUpdate () {
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished || PUNSingleton.multipleGameStatus == FightingGameStatus.NONE || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown) {
			return;
		}
		Inherit_FixedUpdate ();
	}

    public void PlayerForceShowUp(bool showup)
    {
        // Forcing show-up sets its timer one second ahead, and false clears the timer with 0.
        if (showup)
            baseRootManager.timerManager.SetTimer_ForceShowUp(Time.time + 1);
        else
            baseRootManager.timerManager.SetTimer_ForceShowUp(0);
        if (baseRootManager.b_forceShowUp != showup)
        {
            baseRootManager.b_forceShowUp = showup;
        }
        // The character counts as covered only when it is under cover and not forced to show up.
        baseRootManager.effectController.UnderCoveredOrNot(baseRootManager.b_IamUnderCovered && !baseRootManager.b_forceShowUp);
    }

    public void Roll()
    {
		// Unlike Update, Roll is still allowed during Finished; a roll already running is ignored,
		// and a new one sets a timer 0.7 seconds ahead.
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.NONE || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown) {
			return;
		}
		if (baseRootManager.b_inRolling)
			return;
		baseRootManager.b_inRolling = true;
		baseRootManager.timerManager.SetTimer_Roll(Time.time + 0.7f);
    }
	/// <summary>
	/// These virtual hooks have empty bodies, so a call has no effect unless a subclass overrides
	/// it.
	/// </summary>
	public virtual void InitialStatus() {}
    public virtual void ShowHideLockingVFX(bool show) { }
    public virtual void PlayerInputUpdate() { }
    public virtual void RobotAIUpdate() { }
	public virtual void AwakeOnGetHit() {}
	public virtual void AwakeLocally() { }
    public virtual void CheckDeathsLocally(object[] objs) { }
    public virtual void CheckKillsLocally(bool showContinueKill, string deathnm, string killernm) { }
	public virtual void IntoAlertState() {}
	public virtual void RecoverFromAlertState() {}
	public virtual void StandOnSpringTillFullHP() {}
	public virtual void CallAroundNPC() {}
}
