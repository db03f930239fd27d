using UnityEngine;

/// <summary>
/// Base for per-character animation; subclasses override the empty virtuals, and Update decides
/// when their per-frame work may run.
/// </summary>
public class BaseAnimatorController : BaseController {
	public Animator animator;
	public bool m_InIdle = true;
	public bool m_InLookingAround = false;
	public bool m_InAlerting = false;
	public bool m_InChasing = false;
	public bool m_meleeAttack = false;
	public bool m_PlaySpecialAnim = false;
	public string forceBreakingAnim;
	public bool m_firingSwitcher = true;

	void Start(){
		// Searches the whole hierarchy from the root, so the first Animator found anywhere under
		// the character is used.
		animator = transform.root.GetComponentInChildren<Animator> ();
		m_InIdle = true;
		Inherit_Start ();
	}

	void Update(){
		//hacker kill check, if game end, idle animation play.
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished || (int)PUNSingleton.multipleGameStatus == 0) {
			PlayIdleAnim ();
			return;
		}


		//if you are dead, you have no animation
		if((int)baseRootManager.characterstatus == (int)FightingCharacterStatus.DEAD || baseRootManager.b_IamReallyDead){
			return;
		}

		Inherit_Update ();
	}
	public virtual void Initial(){}
	public virtual void ResetAsDead(){}
	public virtual void UpdateAnimation(){}
	// call from outsider to play an animation.
	public virtual void PlaySpecialAnim(string animclip){}

	// call from outsider to set animation of melee attack.
	public virtual void PlayMeleeAttackAnim(){}
	public virtual void StopMeleeAttackAnim(){}
	public virtual void PlaySpeAnimLocally(string name){}
	public virtual void PlayIdleAnim(){}
	public virtual void PlayMoveAnim(){}
	//动态改变角色动画的方法
	public virtual void Anim_Special(string anim){}
	public virtual void Anim_Sleep(){}
	public virtual void Anim_Awake(){}
	public virtual void Anim_IntoCrazy(){}
	public virtual void Anim_Damage(){}
	public virtual void Anim_Death(){}
	public virtual void playGetDamageAnim(){}
	public virtual void stopPlayDamageAnim(){}

}
