/*
 * Chooses an animator state each frame from the owner's firing, moving and rolling flags. A
 * special animation blocks this choice until its flag is cleared, for example by ResetAsDead. Idle
 * and move states are replayed only on a change, tracked by m_InIdle and m_firingSwitcher, so a
 * looping state is not restarted every frame.
 */
using UnityEngine;

public class HeroAnimatorController : BaseAnimatorController
{
	public override void ResetAsDead ()
	{
		m_firingSwitcher = true;
		m_PlaySpecialAnim = false;
		m_InIdle = true;
	}

	public override void UpdateAnimation ()
	{
		if (m_PlaySpecialAnim) {
			return;
		}

		if (baseRootManager && baseRootManager.b_inFiring) {
			if (baseRootManager.b_inRolling) {
				animator.Play ("Roll");
			} else {
				m_firingSwitcher = true;
				if (!baseRootManager.b_inMoving) {
					if (m_meleeAttack) {
						animator.Play ("Hit_01");
					} else {
						animator.Play ("Firing_Stand");
					}
				} else {
					animator.Play ("Firing_Move");
				}
			}
		} else if (baseRootManager && !baseRootManager.b_inFiring) {
			if (!baseRootManager.b_inMoving) {
				PlayIdleAnim ();
			} else {
				PlayMoveAnim ();
			}
			m_firingSwitcher = false;
		}
	}

	public override void PlaySpecialAnim (string animclip)
	{
		m_PlaySpecialAnim = true;
		animator.Play (animclip);
	}

	/// <summary>
	/// Ignored while a melee attack is already active. Otherwise it sets the flag and registers a
	/// timer 2 s ahead; StopMeleeAttackAnim clears the flag.
	/// </summary>
	public override void PlayMeleeAttackAnim ()
	{
		if (m_meleeAttack)
			return;
		m_meleeAttack = true;
		baseRootManager.timerManager.SetTimer_PlayMeleeAttackAnim (Time.time + 2.0f);
	}

	public override void StopMeleeAttackAnim ()
	{
		m_meleeAttack = false;
	}

	/// <summary>
	/// Puts the character into BREAKING and records the clip as forceBreakingAnim, which the boss
	/// skill controller uses to drop its current skill. IntoCrazy also spawns the crazy effect. The
	/// moving target is moved to the current position so that no movement remains.
	/// </summary>
	public override void PlaySpeAnimLocally (string name)
	{
		if (name == "IntoCrazy") {
			baseRootManager.effectController.SpawnOnCrazy ();
		} 
	
		baseRootManager.characterstatus = FightingCharacterStatus.BREAKING;
		baseRootManager.animatorController.forceBreakingAnim = name;
		baseRootManager.animatorController.Anim_Special (name);
		baseRootManager.movementController.StopSteerable ();
		baseRootManager.m_MovingTarget.position = baseRootManager.m_CharacterMain.position;
	}


	public override void PlayIdleAnim ()
	{
		if (baseRootManager.b_inRolling) {
			animator.Play ("Roll");
		} else if (m_InAlerting) {
			animator.Play ("Alert");
		} else if (m_InLookingAround) {
			animator.Play ("LookAround");
			m_InIdle = true;
		} else if (!m_InIdle || m_firingSwitcher) {
			animator.Play ("IdleState");
			m_InIdle = true;
		}
	}

	public override void PlayMoveAnim ()
	{
		if (baseRootManager.b_inRolling) {
			animator.Play ("Roll");
		} else if (m_InAlerting) {
			animator.Play ("Alert");
		} else if (m_InChasing) {
			animator.Play ("chase");
		} else if (m_InIdle || m_firingSwitcher) {
			animator.Play ("MoveState");
			m_InIdle = false;
		}
	}
}
