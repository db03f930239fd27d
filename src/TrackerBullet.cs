using UnityEngine;

public class TrackerBullet : MoveBase
{
	public PhotonTransformView photontransformview;
	public override void ResetBullet()
	{

        if (!basemanager) 
		{
			basemanager = GetComponent<BulletBaseManager>();
		}

        // Despawn is scheduled here, so a pooled bullet returns after its lifetime even if it
        // never hits.
        ObjectPoolSingleton.DespawnObject(PoolType._Item, this.gameObject, basemanager.damageBase.BulletLifetime, null);



        // Only a multi-player networked match gets a PhotonView; otherwise transform sync is
        // turned off.
        if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
        {
            basemanager.photonview = PhotonView.Get(this);
            photontransformview.enabled = true;
        }
        else 
		{
			photontransformview.enabled = false;
		}

		base.ResetBullet();
	}


	void FixedUpdate()
	{
		// Only the owner moves the bullet; remote copies follow the synced transform.
		if (GamePlaySingleton.b_ConnectNetwork && basemanager.photonview && !basemanager.photonview.isMine) 
		{
			return;
		}

		// Until a target is set, each step picks up the owner's current lock.
		if (!trackerTarget) 
		{
			trackerTarget = basemanager.ownerRootManager.m_LockingTarget;
		}
		
		
		//move bullet forward
		transform.Translate(Vector3.forward * trackerSpeed * Time.fixedDeltaTime);
		
		//control bullet direction if we have a target
		if(trackerTarget)
		{     
			//calculate a rotation to match our bullet's position to the player (so it doesn't get flat on the ground)
			Vector3 newPos = new Vector3(trackerTarget.position.x, transform.position.y, trackerTarget.position.z);
			
			//calculate a rotation that matches our bullet's position to the player (looking in its direction) 
			Quaternion rotationAmount = Quaternion.LookRotation(newPos - transform.position);
			
			//add some rotation rotation to that looking direction
			transform.rotation = Quaternion.Slerp (transform.rotation,rotationAmount, Time.deltaTime * 3);
	
		}	
	}


}
