/*
 * Stretches a particle renderer into a beam along the object's forward direction, 100 units long
 * or ending at the first hit on layers 9 or 18 whose root does not carry ignoreTag.
 */
using UnityEngine;

public class FX_LazzerRay : MonoBehaviour
{
    private ParticleSystemRenderer particlerender;
    private Transform owner;
    public string ignoreTag;
    // Use this for initialization
    void Start()
    {
        particlerender = GetComponent<ParticleSystemRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 endpointRayPos = transform.position + transform.TransformDirection(Vector3.forward) * 100;

        RaycastHit hit;
        Vector3 nowFwd = transform.TransformDirection(Vector3.forward);

        var Mask = (1 << 9) | (1 << 18);
        if (Physics.Raycast(transform.position, nowFwd, out hit, 100f, Mask))
        {
            if (hit.transform.root.tag != ignoreTag)
            {
                endpointRayPos = hit.point;
            }
        }

        if (particlerender)
        {
            // Set to minus half the beam length; e.g. a hit 40 units away gives -20.
            particlerender.lengthScale = -1 * Vector3.Distance(transform.position, endpointRayPos) / 2;
        }
    }
}
