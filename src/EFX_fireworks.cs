/*
 * Flies the object along its local up axis at Speed units per second, re-rolling a random Euler
 * rotation between the min and max vectors every redirectRate seconds.
 */
using UnityEngine;

public class EFX_fireworks : MonoBehaviour 
{		
	private Vector3 target;
    public Vector3 DirectionRandomMax;
    public Vector3 DirectionRandomMin;
    public float Speed = 1;
    public float redirectRate = 0.5f;
    private float timetemp; 

    void Update()
    {
        // timetemp starts at 0, so until the first roll at redirectRate seconds the target stays
        // at zero rotation.
        if(Time.time >= timetemp + redirectRate)
        {
            Vector3 vTemp = new Vector3(Random.Range(DirectionRandomMin.x,DirectionRandomMax.x),
                                Random.Range(DirectionRandomMin.y,DirectionRandomMax.y),
                                Random.Range(DirectionRandomMin.z,DirectionRandomMax.z));
            timetemp = Time.time;
            // Adds 90 degrees to the rolled yaw.
            target = new Vector3(vTemp.x,vTemp.y + 90,vTemp.z);
        }
        transform.localEulerAngles = target;
        transform.position += transform.up * Speed * Time.deltaTime; 
    }
    
}
