using UnityEngine;

public class RayShoot : DamageBase 
{
	public Vector3 AimPoint = new Vector3 ();
	//瞄准点在界面上的投影点
	public int Range = 10000;//攻击距离
	public GameObject Explosion;
	public LineRenderer Trail;
	[HideInInspector]
	public float LifeTime = 1.0f;

	// Use this for initialization
	void Start () 
	{
		RaycastHit hit;
		GameObject ExplosionFX = null;
		if (Physics.Raycast(transform.position,transform.forward,out hit, Range))
		{//以transform.forward为射线方向 取10000距离内碰撞信息
			
			AimPoint = hit.point;


			if(Explosion != null)
			{
				ExplosionFX = Object.Instantiate(Explosion,AimPoint,transform.rotation) as GameObject;//产生爆炸效果
			}


			// Damage goes to the hit object only, unless it is on a side this shot ignores (as a
			// bullet's hit checks); objects without ApplyDamage are skipped silently.
			if (DoDamageCheck(hit.collider.gameObject))
				hit.collider.gameObject.SendMessage("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
		}

		else
		{
			AimPoint = transform.position + transform.forward*Range;
			//这种方式产生爆炸效果在空白区域也可以产生 因为命中的点就是目标方向的最后距离
			if(Explosion != null)
			{
				ExplosionFX = Object.Instantiate(Explosion,AimPoint,transform.rotation) as GameObject;//产生爆炸效果
			}
		}



		// The explosion takes this shot's TargetTag so its own damage filters the same sides.
		if(ExplosionFX)
		{
			DamageBase explosionDB = ExplosionFX.GetComponent<DamageBase>();

			if(explosionDB)
				explosionDB.TargetTag = this.TargetTag;
		}


		if (Trail) 
		{
			Trail.SetPosition(0,transform.position);//设置投影长线的 激光头位置
			Trail.SetPosition(1,AimPoint);//设置投影长线的 激光尾位置
		}

		// A zero lifetime falls back to LifeTime, which defaults to 1 second.
		if (BulletLifetime == 0.0f) 
		{
			BulletLifetime = LifeTime;
		}

		Destroy (gameObject, BulletLifetime);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}


}
