using UnityEngine;

public class ParabolaBullet : MoveBase 
{
	public GameObject targetVFX;

	private Vector3 speed;
	private Vector3 gravity;
	private float deltatime;
	private MeshRenderer mesh;

	private float verticalSpeed;
	private float horizontalSpeed;
	private float angleSpeed;
	private float angle;
	private Quaternion m_OriginalRotation;
	private float timer;
	public float g = -10;
	public override void ResetBullet()
	{
		if (!basemanager) 
		{
			basemanager = GetComponent<BulletBaseManager>();
		}

		mesh = transform.GetComponentInChildren<MeshRenderer> ();

		transform.position = startPoint;
        
		transform.rotation = Quaternion.identity;

        mesh.transform.parent.LookAt(endPoint);


        float distance = Vector3.Distance(transform.position, endPoint);
		// Launch velocity chosen so the bullet lands on endPoint exactly after BulletLifetime
		// seconds under gravity g. vy = dy/T - 0.5*g*T; e.g. T=2, g=-10, dy=0 gives vy=10. T must
		// be non-zero.
		speed = new Vector3 ((endPoint.x - transform.position.x) / basemanager.damageBase.BulletLifetime,
                            (endPoint.y - transform.position.y) / basemanager.damageBase.BulletLifetime - 0.5f * g * basemanager.damageBase.BulletLifetime,
                            (endPoint.z - transform.position.z) / basemanager.damageBase.BulletLifetime);
        gravity = Vector3.zero;
		// Gravity time starts at passedTime, so the arc can begin part-way through.
		deltatime = passedTime;
		timer = 0;

		gravity.y = g * deltatime;


		float time = basemanager.damageBase.BulletLifetime/2;

		verticalSpeed = g * time;

		horizontalSpeed = distance / time;


		//get the angle between the two vectors to get the value to rotate the bullet mesh
		//first do this to get the tangent of the angle between the two
		float tangent = verticalSpeed / horizontalSpeed;
		//then convert it to radians, then to degrees to rotate the transform
		double newAngle = Mathf.Atan (tangent);
        // Radians to degrees.
        float angleSecond = (float)(57.29577791868205 * newAngle);

        angle = angleSecond;


		//calculate the rotation speed the mesh needs to have to finish in time
		angleSpeed = angle /time;


		if (targetVFX)
		{
			targetVFX.transform.position = endPoint + Vector3.up*1.5f;

		}


		base.ResetBullet();
	}




	void FixedUpdate () 
	{
		// Each step adds the accumulated g*t drop on top of the constant launch velocity.
		gravity.y = g * (deltatime += Time.fixedDeltaTime);
		transform.Translate (speed * Time.fixedDeltaTime);
		transform.Translate (gravity * Time.fixedDeltaTime);



		timer += Time.deltaTime;

		// Pitch starts at angle+90 and falls by angleSpeed per second, reaching 90 after half the
		// lifetime.
		float rotateAngle = angle - angleSpeed * timer + 90;

		mesh.transform.localRotation = Quaternion.Euler ((rotateAngle), 0 , 0); 
	}


	void Update()
    {
        if (targetVFX)
        {
            // Every frame this puts the marker 0.1 above endPoint, replacing the 1.5 offset set in
            // ResetBullet.
            targetVFX.transform.position = endPoint + Vector3.up * 0.1f;

        }
    }
}
