/*
 * On start, plays one random sound and spawns Num pooled copies of Prefab around this object, each
 * randomly offset and rotated, optionally randomly scaled, and pushed by a random force within
 * plus or minus Force on each axis. This object is then returned to the item pool after
 * LifeTimeObject seconds.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour
{
    public Vector3 Force;
    public GameObject Prefab;
    public int Num;
    public AudioClip[] Sounds;
    public bool RandomScale;
    public int Scale = 20;
    public float LifeTimeObject = 2;

    // Use this for initialization
    void Start()
    {
        if (Sounds.Length > 0)
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
        if (Prefab)
            for (int i = 0; i < Num; i++)
            {
                // Integer Range excludes its maximum, so after dividing by 10 the offsets span -1
                // to 0.9 on x and z and -1 to 1.9 on y.
                Vector3 rndPos = new Vector3(Random.Range(-10, 10), Random.Range(-10, 20), Random.Range(-10, 10)) / 10;
                GameObject particle = ObjectPoolSingleton.Instantiate(PoolType._VFX, Prefab, transform.position + rndPos, Random.rotation, null);
                ObjectPoolSingleton.DespawnObject(PoolType._Item, this.gameObject, LifeTimeObject);

                float scale = Scale;
                if (RandomScale)
                {
                    // Integer Range gives 1 up to Scale minus 1; e.g. Scale 20 yields 1 to 19.
                    scale = Random.Range(1, Scale);
                }
                // A scale of 0 or less keeps the prefab's own scale.
                if (scale > 0)
                {
                    particle.transform.localScale = new Vector3(scale, scale, scale);
                }

                if (particle.GetComponent<Rigidbody>())
                {
                    Vector3 rndForce = new Vector3(Random.Range(-Force.x, Force.x),
                    Random.Range(-Force.y, Force.y),
                    Random.Range(-Force.z, Force.z)
                    );
                    particle.GetComponent<Rigidbody>().AddForce(rndForce);
                }
            }
    }
}
