/*
 * Plays boss animation states by name on the first Animator found under the root object, with
 * fixed methods for the sleep, awake, crazy, damage and death states.
 */
using UnityEngine;

public class BossAnimatorHandler : MonoBehaviour {

	public PlayAnimBaseHP[] playAnimBaseHp;
	[HideInInspector]public Animator animator;
	
	public string forceBreakingAnim;

	void Awake () {
		// The search starts at the root, so the Animator may sit on any child; every Anim_ method
		// needs Awake to have run first.
		animator = transform.root.GetComponentInChildren<Animator>();
	}

	public void Anim_Special(string anim){
		animator.Play(anim);
	}

	public void Anim_Sleep(){
		animator.Play("Sleep");
	}
	public void Anim_Awake(){
		animator.Play("Awake");
	}
	public void Anim_IntoCrazy(){
		animator.Play("IntoCrazy");
	}
	public void Anim_Damage(){
		animator.Play("Damage");
	}
	public void Anim_Death(){
		animator.Play("Death");
	}
}
