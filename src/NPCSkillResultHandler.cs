/*
 * Applies a skill item's hit to this object. It spawns the item's hit effects from the pool at the
 * item's position, and spawns its follow effects parented here with a lifetime taken from the
 * move-speed change duration. Then it destroys the item.
 */
using UnityEngine;
using PathologicalGames;
using Photon;

public class NPCSkillResultHandler : MonoBehaviour
{
    public void GetHitBySkill(ItemBase item) {
        // Stays 0 unless the item changes move speed with a nonzero ChangetoLastTime; it is passed
        // on to the follow effects.
        float tmphittimer = 0f;

        if (item.attributebase.b_OnMoveSpeed)
        {
            if (item.attributebase._MoveSpeed.ChangetoLastTime != 0f)
            {
                item.attributebase._MoveSpeed.ChangetoLastTime = item.attributebase._MoveSpeed.ChangetoLastTime;

                if (item.attributebase._MoveSpeed.ChangetoLastTime > tmphittimer)
                {
                    tmphittimer = item.attributebase._MoveSpeed.ChangetoLastTime;
                }
            }
        }

        if (item.HitFX != null && item.HitFX.Length != 0)
        {
            for (int j = 0; j < item.HitFX.Length; j++)
            {
                // Hit effects are spawned unparented, so they stay where the item was.
                ObjectPoolSingleton.Instantiate(
                    PoolType._Item,
                    item.HitFX[j],
                    item.transform.position,
                    Quaternion.identity,
                    null);
            }
        }

        if (item.FollowHitterFX != null && item.FollowHitterFX.Length != 0)
        {
            for (int j = 0; j < item.FollowHitterFX.Length; j++)
            {
                GameObject fx = ObjectPoolSingleton.Instantiate(
                    PoolType._Item,
                    item.FollowHitterFX[j],
                    transform.position,
                    Quaternion.identity,
                    null);
                // Parenting makes the effect move with this object.
                fx.transform.parent = transform;

                if (!fx.GetComponent<ScenePropComponent>())
                {
                    fx.AddComponent<ScenePropComponent>();
                }
                // The component is added when missing, then given the hit duration.
                fx.GetComponent<ScenePropComponent>().Initial(tmphittimer);
            }
        }

        if (item)
        {
            Destroy(item.gameObject);
        }
    }

}
