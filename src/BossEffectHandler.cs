/*
 * Sets up a boss's overhead HUD and mesh size, and spawns effect prefabs at the root manager's
 * facing object when the boss awakes, dies or goes crazy. Each spawned effect is parented to that
 * facing object, so it moves with the boss. The root manager is looked up in Awake, so the spawn
 * methods must be called after that.
 */
using UnityEngine;

public class BossEffectHandler : MonoBehaviour {

	[SerializeField]
	[HeaderAttribute("------角色头顶属性")]
	public GameObject HUD_HP;
	public UnityEngine.UI.Text HUD_PlayerName;
	public UnityEngine.UI.Text HUD_CharacterLevel;
	[SerializeField]
	[HeaderAttribute("------角色身上特效")]
	public GameObject VFX_OnCrazy;
	public GameObject[] VFX_OnAwake;
	public GameObject[] VFX_OnDeath;

	[SerializeField]
	[HeaderAttribute("------角色目标体mesh")]
	public GameObject mesh_TargetMain;
	public GameObject mesh_TargetFacing;
	public GameObject m_mesh;

	private ROOTBossManager rootbossmanager;

	void Awake () {
		rootbossmanager = transform.root.GetComponent<ROOTBossManager>();
	}

	public void InitialHUD(Color c, int bosstier){

		HUD_HP.gameObject.SetActive(false);
		
		// Scale starts at 0.7 and grows by 0.3 per tier: tier 0 gives 0.7, tier 1 gives 1.0 and
		// tier 2 gives 1.3.
		m_mesh.transform.localScale = Vector3.one * (0.7f + bosstier *0.3f);
	}

	public void SpawnOnBossAwake(){
		// A null array spawns nothing.
		if(VFX_OnAwake == null){
			return;
		}
		foreach(var vfx_prefab in VFX_OnAwake) {
			var go = (GameObject)Instantiate(vfx_prefab, rootbossmanager.m_FacingMain.transform.position, rootbossmanager.m_FacingMain.transform.rotation);
			// Parenting after Instantiate keeps the world position and rotation just set.
			go.transform.parent = rootbossmanager.m_FacingMain.transform;
		}
	}

	public void SpawnOnBossDead(){
		if(VFX_OnDeath == null){
			return;
		}
		foreach(var vfx_prefab in VFX_OnDeath) {
			var go = (GameObject)Instantiate(vfx_prefab, rootbossmanager.m_FacingMain.transform.position, rootbossmanager.m_FacingMain.transform.rotation);
			go.transform.parent = rootbossmanager.m_FacingMain.transform;
		}
	}

	public void SpawnOnBossCrazy(){
		// A single prefab, unlike the awake and death arrays.
		if(VFX_OnCrazy == null){
			return;
		}

		var go = (GameObject)Instantiate(VFX_OnCrazy, rootbossmanager.m_FacingMain.transform.position, rootbossmanager.m_FacingMain.transform.rotation);
		go.transform.parent = rootbossmanager.m_FacingMain.transform;
	}
}
