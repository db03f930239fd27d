/*
 * Relays collision and trigger events from this collider to the linked Damage's handlers.
 */
using UnityEngine;

public class DamageCollision : MonoBehaviour
{
    public Damage damage;

    void OnCollisionEnter(Collision collision)
    {
        damage.OnCollisionEnters(collision);
    }

    void OnTriggerEnter(Collider collision)
    {
        damage.OnTriggerEnters(collision);
    }
}
