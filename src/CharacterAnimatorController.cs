/*
 * Chooses which Animator state to play on each UpdateAnimation call, using ROOTPlayerManager's
 * firing, rolling and moving flags plus this component's alert, look-around and chase flags.
 * m_InIdle and m_firingSwitcher record the last idle/move choice, so those clips restart only on a
 * transition and not on every call. PlaySpecialAnim suspends this selection until
 * m_PlaySpecialAnim is cleared.
 */
using UnityEngine;

public class CharacterAnimatorController : MonoBehaviour {
  public Animator animator;
  public bool m_InIdle = true;
  public bool m_InLookingAround;
  public bool m_InAlerting;
  public bool m_InChasing;
  public bool m_PlaySpecialAnim;
  public bool m_firingSwitcher = true;
  private ROOTPlayerManager rootplaymanager;

  private void Start() {
    this.rootplaymanager = ((Component) ((Component) this).transform.root).GetComponent<ROOTPlayerManager>();
    this.m_InIdle = true;
  }

  /// <summary>
  /// Setting m_firingSwitcher here forces the next idle or move clip to restart.
  /// </summary>
  public void ResetAsDead() {
    this.m_firingSwitcher = true;
    this.m_PlaySpecialAnim = false;
    this.m_InIdle = true;
  }

  public void UpdateAnimation() {
    // Within this class, only ResetAsDead clears this flag.
    if (this.m_PlaySpecialAnim)
      return;
    // When rootplaymanager is null, neither branch runs and no clip is played.
    if ((UnityEngine.Object) this.rootplaymanager != (UnityEngine.Object) null && this.rootplaymanager.b_inFiring) {
      if (this.rootplaymanager.b_inRolling) {
        this.animator.Play("Roll");
      } else {
        // This makes the first non-firing call afterwards replay the idle or move clip.
        this.m_firingSwitcher = true;
        if (!this.rootplaymanager.b_inMoving)
          this.animator.Play("Firing_Stand");
        else
          this.animator.Play("Firing_Move");
      }
    } else if ((UnityEngine.Object) this.rootplaymanager != (UnityEngine.Object) null && !this.rootplaymanager.b_inFiring) {
      if (!this.rootplaymanager.b_inMoving)
        this.PlayIdleAnim();
      else
        this.PlayMoveAnim();
      // Cleared after the non-firing clip is chosen, so the idle and move methods see it true only
      // on the first call after firing.
      this.m_firingSwitcher = false;
    }
  }

  public void PlaySpecialAnim(string animclip) {
    this.m_PlaySpecialAnim = true;
    this.animator.Play(animclip);
  }

  public void PlayIdleAnim() {
    if (this.rootplaymanager.b_inRolling) {
      this.animator.Play("Roll");
    } else if (this.m_InAlerting) {
      this.animator.Play("Alert");
    } else if (this.m_InLookingAround) {
      this.animator.Play("LookAround");
      this.m_InIdle = true;
    } else if (!this.m_InIdle || this.m_firingSwitcher) {
      this.animator.Play("IdleState");
      this.m_InIdle = true;
    }
  }

  public void PlayMoveAnim() {
    if (this.rootplaymanager.b_inRolling) {
      this.animator.Play("Roll");
    } else if (this.m_InAlerting) {
      this.animator.Play("Alert");
    } else if (this.m_InChasing) {
      this.animator.Play("chase");
    } else if (this.m_InIdle || this.m_firingSwitcher) {
      this.animator.Play("MoveState");
      this.m_InIdle = false;
    }
  }
}
