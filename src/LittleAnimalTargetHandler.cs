/*
 * Drives a spawned little animal that steers toward a target and takes damage from scene props.
 * ResetBullet must run before Update reaches its targeting code, because it caches the steering
 * and damage components, sets the tag and, online with more than one player, enables transform
 * sync. Update makes the collider solid after a delay and skips targeting on clients that don't
 * own its photon view. Hits lower hp, and at zero or below the animal is removed through the
 * owner's controllers, either by a network message or locally.
 */
using UnityEngine;
using Apex.Steering.Components;

[RequireComponent(typeof(BulletBaseManager))]
public class LittleAnimalTargetHandler : MonoBehaviour 
{
	//a little animal as part of the target locked
	public PhotonTransformView photontransformview;
	
	public bool b_autoSelectTarget;
	public int animalId;
	public Transform m_Target;
	public float searchDistance = 0f;
	
	public int HP = 500;
	public float t_collisiontime = 2f;
	private int hp;
	private SteerForPathComponent steerforpath;
	private Damage damage;
	public BulletBaseManager basemanager;
	public CapsuleCollider collider;
	void Start () 
	{
		// HP stays the configured maximum, and hp is the running value.
		hp = HP;
		// Turns the delay into an absolute time, e.g. spawned at 10s with 2 gives 12s.
		t_collisiontime += Time.time;
	}
	public virtual void ResetBullet()
	{
		if(!basemanager)
		{
			basemanager = GetComponent<BulletBaseManager>();
		}
		steerforpath = transform.transform.GetComponent<SteerForPathComponent>();
		damage = GetComponent<Damage>();
		
		// Takes the last entry of IgnoreTag, so that array must not be empty.
		tag = damage.IgnoreTag[damage.IgnoreTag.Length - 1];
		
		if(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length>1)
		{
			basemanager.photonview = PhotonView.Get(this);
			if(photontransformview)
			{
				photontransformview.enabled = true;
			}
		}
		else
		{
			if(photontransformview)
			{
				photontransformview.enabled = false;
			}
		}
	}
	public virtual void DespawnBullet()
	{
	}
	/// <summary>
	/// Detaches this object from the owner's objectsOnBodyController lists.
	/// </summary>
	public virtual void Active()
	{
		if(basemanager.ownerRootManager)
		{
			basemanager.ownerRootManager.objectsOnBodyController.RemoveProject(gameObject);
			basemanager.ownerRootManager.objectsOnBodyController.RemoveAnimalInSceneList();
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// Until then the collider is a trigger, so hits arrive through OnTriggerEnter, and
		// afterwards through OnCollisionEnter.
		if(Time.time>t_collisiontime)
		{
			collider.isTrigger = false;
		}
		//网络游戏权限管理
		if(GamePlaySingleton.b_ConnectNetwork && basemanager && basemanager.photonview && !basemanager.photonview.isMine)
		{
			return;
		}
		
		if(m_Target)
		{
			//确保不会对关掉激活的目标进行跟踪，这里判断其父一定要有
			if(m_Target.parent && !m_Target.parent.gameObject.activeSelf)
			{
				// A target under an inactive parent is dropped, and the next frame runs the
				// selection branch.
				m_Target = null;
			}
			else
			{
				steerforpath.MoveTo(m_Target.position, false);
				//采用锁定的目标，则不再跟踪主角
				if(basemanager.ownerRootManager && m_Target == basemanager.ownerRootManager.m_CharacterMain && basemanager.ownerRootManager.LockingTarget!=null)
				{
					// A lock-on target replaces the owner's character, though this frame's move
					// already went toward the old target.
					m_Target = basemanager.ownerRootManager.LockingTarget;
				}
			}
		}
		else
		{
			bool b_Nearer = false;
		    if(b_autoSelectTarget)
			{
				//遍历在战场，查找战栈
				if(basemanager.ownerRootManager)
				{
					// Takes the first non-null root whose tag equals TargetTag[0], not the nearest
					// one.
					for(int i=0;i<basemanager.ownerRootManager.gameplaymanager.m_baseRoots.Count;i++)
					{
						//找到标签相符的角色
						if(basemanager.ownerRootManager.gameplaymanager.m_baseRoots[i]!=null
						   && basemanager.ownerRootManager.gameplaymanager.m_baseRoots[i].tag == damage.TargetTag[0])
						{
							//是否采用最近距离
							if(searchDistance==0)
							{
								// A searchDistance of zero means any distance is accepted.
								m_Target = basemanager.ownerRootManager.gameplaymanager.m_baseRoots[i].m_CharacterMain;
							}
							else
							{
								float dis = Vector3.Distance(basemanager.ownerRootManager.gameplaymanager.m_baseRoots[i].m_CharacterMain.transform.position, transform.position);
								if(dis<searchDistance)
								{
									m_Target = basemanager.ownerRootManager.gameplaymanager.m_baseRoots[i].m_CharacterMain;
								}
								else
								{
									// With searchDistance 10 and the match 12 away, the animal
									// follows its owner's character instead.
									m_Target = basemanager.ownerRootManager.m_CharacterMain;
								}
							}
							
							b_Nearer = true;
							break;
						}
					}
				}
			}
			
			if(!b_Nearer)
			{
				// With auto-selection off or no matching root, it falls back to the owner's
				// character.
				m_Target = basemanager.ownerRootManager.m_CharacterMain;
			}
		}
	}

	public void ApplyDamage(int damage)
	{
		hp -= damage;
		//i am dead
		if(hp<=0)
		{
			RemoveMyselfFromOwner();
		}
	}
	
	public void RemoveMyselfFromOwner()
	{
		if(basemanager.ownerRootManager)
		{
			if (GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.playerList.Length > 1)
			{
				// Online, removal is sent as a message with the owner's id and animalId; offline,
				// it happens directly.
				basemanager.ownerRootManager.transmitController.TransmitRemoveLittleAnimal((int)basemanager.ownerRootManager.playerFightStatus.playerstatus.Obm_ownerId,animalId);
			}
			else
			{
				basemanager.ownerRootManager.objectsOnBodyController.RemoveAnimalInScene(animalId);
			}
		}
	}
	
	//小动物穿越子弹，小动物掉血
	void OnTriggerEnter(Collider other) 
	{
		// Only objects carrying ScenePropDamage hurt the animal, by their BulletBaseManager damage
		// truncated to an int.
		if(other.transform.GetComponent<ScenePropDamage>())
		{
			
			BulletBaseManager b = other.transform.GetComponent<BulletBaseManager>();
			//锁链类的道具，
			ApplyDamage((int)(b.damageBase.Damage));
		}
	}
	
	
	void OnCollisionEnter(Collision collision) 
	{
		if(collision.transform.GetComponent<ScenePropDamage>())
		{
			
			BulletBaseManager b = collision.transform.GetComponent<BulletBaseManager>();
			//锁链类的道具，
			ApplyDamage((int)(b.damageBase.Damage));
		}
	}
}
