/*
 * This drives a monster's animations and, as its HP falls, spawns a pooled item and enlarges the
 * body once for each deltaHp_to_Spawn of HP lost. Inherit_Start sizes the b_played flags from the
 * initial HP. Inherit_Update fires at most one new step per frame through OnDamage. When the
 * damage animation stops, the last step index is reused to scale the follow object.
 */
using UnityEngine;

public class MonsterAnimatorController : BaseAnimatorController {
	public GameObject prefabOnDamage; // 与boss的备注保持一致 // 受伤物品
	public GameObject prefabOnDamageFollow; // 受伤之后的功能
	public int[] b_played; // 每一份的标志位
	public int deltaHp_to_Spawn = 1000; // 增加血量的血量标志位
	public float newDeltaScale = 0.005f; // 每一份的大小
	private bool b_playingPA; // 仅播放一次标志位
	private int crrtPlayedIndex;
	
	public override void Inherit_Start()
	{
		// Integer truncation applies: 5500 initial HP with deltaHp_to_Spawn 1000 gives 5 steps,
		// and initial HP under one step gives an empty array and no spawns.
		b_played = new int[(int)((float)baseRootManager.damageController.ObInitialHP/deltaHp_to_Spawn)];
	}
	
	public override void Inherit_Update()
	{
		// The scan starts at the lowest step. A big drop, such as 4800 to 1500, triggers step 1
		// first and the higher steps on later frames, one per frame.
		for(int i=0;i<b_played.Length;i++){
			if(b_played[i]==0){
				if((float)baseRootManager.damageController.ObHP < deltaHp_to_Spawn*(i+1))
				{
					b_played[i]=1;
					OnDamage(i);
					break;
				}
			}
		}
	}
	
	private void OnDamage(int index)
	{
		crrtPlayedIndex = index;
		GameObject tItem = ObjectPoolSingleton.Instantiate(PoolType._Item, prefabOnDamage,baseRootManager.m_CharacterMain.transform.position, Quaternion.identity,null);
		baseRootManager.gameplaymanager.AddItemInScene(tItem.GetComponent<ItemBase>());
		// Scale grows as lower steps fire. With 5 steps, index 4 gives 1.0 and index 0 gives 1 + 4
		// × 0.005 = 1.02.
		baseRootManager.m_CharacterMain.localScale = Vector3.one*(1+(b_played.Length-index-1)*newDeltaScale);
	}
	
	override public void Initial()
	{
	}
	
	override public void PlayIdleAnim()
	{
		this.animator.Play("Idle");
	}
	
	override public void PlayMoveAnim()
	{
		this.animator.Play("Loco");
	}
	
	override public void Anim_Special(string anim)
	{
		this.animator.Play(anim);
	}

	override public void Anim_Sleep()
	{
	}
	
	override public void Anim_Awake()
	{
	}
	
	override public void Anim_IntoCrazy()
	{
	}
	
	override public void Anim_Damage()
	{
	}
	
	override public void Anim_Death()
	{
		this.animator.Play("Dead");
	}
	
	public override void PlaySpeAnimLocally(string name)
	{
		baseRootManager.characterstatus = FightingCharacterStatus.BREAKING;
		forceBreakingAnim = name;
		Anim_Special(name);
		baseRootManager.movementController.StopSteerable();
		// Pinning the move target to the current position stops movement from heading back to an
		// earlier target.
		baseRootManager.m_MovingTarget.position = baseRootManager.m_CharacterMain.position;
	}
	
	public override void playGetDamageAnim()
	{
		// b_playingPA keeps the hit animation from restarting until stopPlayDamageAnim clears it.
		if(b_playingPA)
		{
			return;
		}
		this.animator.Play("IntoPA");
		
		//如果播放动画
		b_playingPA = true;
		//计数器
		baseRootManager.timerManager.SetTimer_PlayMonsterPAAnim(Time.time+3);
		prefabOnDamageFollow.SetActive(true);
	}
	
	public override void stopPlayDamageAnim()
	{
		b_playingPA = false;
		if(prefabOnDamageFollow)
		{
			prefabOnDamageFollow.SetActive(false);
			// This uses the same formula as OnDamage with the last step index, so the follow
			// object matches the body's scale.
			prefabOnDamageFollow.transform.localScale = Vector3.one * (1+(b_played.Length-crrtPlayedIndex-1)*newDeltaScale);
		}
	}
}
