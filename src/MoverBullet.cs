/*
 * Bullet mover that adds nothing to MoveBase; both pool hooks only call the base.
 */
using UnityEngine;

[RequireComponent(typeof(BulletBaseManager))]
public class MoverBullet : MoveBase 
{
    public override void ResetBullet()
    {
        base.ResetBullet();
    }
    public override void DespawnBullet()
    {
        base.DespawnBullet();
    }
}
