/*
 * Sets up and spawns the boss's visual effects: body scale, an enemy outline shader, the move/fire
 * target markers, and effect prefabs for awakening, death and entering the crazy phase.
 * BossMainController's effect initialization calls the outlook and target-mesh setup once.
 * SpawnOnCrazy is triggered from BossAnimatorController when the "IntoCrazy" special animation
 * plays locally. Spawned effects are attached under m_FacingMain so they follow the boss's facing.
 */
using UnityEngine;

public class BossEffectController : BaseEffectController
{
    [SerializeField]
    [Header("------角色身上特效")]
    public GameObject VFX_OnCrazy;
    public GameObject[] VFX_OnAwake;
    public GameObject[] VFX_OnDeath;
    [SerializeField]
    [Header("------角色材质Shader变化，隐身中")]
    public Shader shader_UnderCover;
    public Shader shader_EnemyOutline;
    SkinnedMeshRenderer[] skinnedmesh = null;
    public override void InitialOutlook(int heroid, int outlookid, float size, string preName)
    {
        // The mesh is scaled before the early return, so even the local player's own boss gets its
        // tier size.
        m_Mesh.transform.localScale = Vector3.one * size;
        skinnedmesh = baseRootManager.m_CharacterMain.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (null != skinnedmesh)
        {
            if (baseRootManager == GamePlaySingleton.m_baseRootManager) return;
            for (int i = 0; i < skinnedmesh.Length; i++)
            {
                // Shaders are swapped only when an outline shader is assigned, the boss is in the
                // Enemy camp, and its first material is not already outlined. Then every material
                // slot on that renderer is switched.
                if (shader_EnemyOutline && skinnedmesh[i].material.shader != shader_EnemyOutline && baseRootManager.playerCamp == PlayerCamp.Enemy)
                {
                    for (int j = 0; j < skinnedmesh[i].materials.Length; j++)
                    {
                        if (skinnedmesh[i].materials[j].shader != shader_EnemyOutline)
                        {
                            skinnedmesh[i].materials[j].shader = shader_EnemyOutline;
                        }
                    }
                    skinnedmesh[i].material.shader = shader_EnemyOutline;
                }
            }
        }
    }
    public override void InitialCharacterTargetMesh()
    {
        // The move-target marker is always shown. The fire-target marker is shown only on the root
        // the local player controls.
        if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager == baseRootManager)
        {
            mesh_MoveTarget.SetActive(true);
            mesh_FireTarget.SetActive(true);
        }
        else
        {
            mesh_MoveTarget.SetActive(true);
            mesh_FireTarget.SetActive(false);
        }
    }

    public override void SpawnOnDeath()
    {
        if (VFX_OnDeath == null)
        {
            return;
        }
        foreach (GameObject go in VFX_OnDeath)
        {
            // Passing m_FacingMain as the parent makes each death effect a child at spawn time.
            // The awake and crazy effects are parented afterwards instead.
            GameObject effectOnDeath = GameObject.Instantiate(go, baseRootManager.m_FacingMain.transform.position, (baseRootManager.m_FacingMain.transform.rotation), baseRootManager.m_FacingMain);
        }
    }
    public override void SpawnOnAwake()
    {
        if (VFX_OnAwake == null)
        {
            return;
        }
        foreach (GameObject go in VFX_OnAwake)
        {
            GameObject effectOnDeath = GameObject.Instantiate(go, baseRootManager.m_FacingMain.transform.position, (baseRootManager.m_FacingMain.transform.rotation));
            effectOnDeath.transform.parent = baseRootManager.m_FacingMain.transform;
        }
    }
    public override void SpawnOnCrazy()
    {
        // A missing prefab means no crazy-phase effect. The animation and state change in
        // BossAnimatorController still go ahead.
        if (null == VFX_OnCrazy)
        {
            return;
        }
        GameObject effectOnDeath = GameObject.Instantiate(VFX_OnCrazy, baseRootManager.m_FacingMain.transform.position, (baseRootManager.m_FacingMain.transform.rotation));
        effectOnDeath.transform.parent = baseRootManager.m_FacingMain.transform;
    }
}
