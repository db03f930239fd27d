/*
 * Drives an NPC's combat and patrol state through the fields of its ROOTPlayerManager. Start picks
 * the first patrol node, clears the firing and wall flags, drops the vision cone if the NPC cannot
 * see, and finds its spring flag. GoToNextPatrolNode then advances through the patrol rows, either
 * in order or at random. DetectingWall recomputes the wall flags from two linecasts, and
 * SeePlayer_By_NPcCalls arms a timer that Update turns into a lock on the main player's character.
 */
using UnityEngine;

public class NPCTargetHandler : MonoBehaviour {
	//npc的战斗行为
	public WhatNPCCanDo whatICan;
	[HideInInspector]
	public bool b_IamGettingHit;
	public Transform crrtPatrolNode;
	public Transform m_SpringFlag;
	public int crrtPatrolIndex;
	private ROOTPlayerManager rootmanager;
	private GameMaster_CareerLevel gamemastercareerlevel;
	public float t_calledByNPCTimer;                       // overheat timer
	// Use this for initialization
	void Start () {
		gamemastercareerlevel=(GameMaster_CareerLevel)FindObjectOfType(typeof(GameMaster_CareerLevel));
		rootmanager = transform.root.GetComponent<ROOTPlayerManager>();
		if(whatICan.m_PatrolPointList!=null&&whatICan.m_PatrolPointList.Count>0)
		{
			// Patrol indices pack a row in the thousands: an index of 1003 takes row 1003/1000 = 1
			// and its first node here, while GoToNextPatrolNode uses 1003 % 1000 = 3 as the
			// column.
			crrtPatrolNode=whatICan.m_PatrolPointList[(int)crrtPatrolIndex/1000][0].transform;//+_+
		}
		rootmanager.b_HoldFire = false;                                                
		rootmanager.b_CharacterFacingWall = false;
		rootmanager.b_TurretFiringWall = false;
		rootmanager.b_inFiring = false;
		whatICan.PatrolPointZone=0;
	
		if(!whatICan.b_ICanSee&&GetComponentInChildren<AIConeHandler>())
		{
			DestroyImmediate((GetComponentInChildren<AIConeHandler>()));
		}
		//找到自己所属的弹点--------------------------------------------------------------------------------
		FindMySpring();

	}

	// Update is called once per frame
	void Update () {
	
		// A timer of 0 means no call is pending; it is cleared as soon as the armed time passes,
		// so each call locks at most once.
		if (Time.time >= t_calledByNPCTimer && t_calledByNPCTimer != 0)   //如果警报状态超过时间和有指定警报时间                                      
		{
			t_calledByNPCTimer = 0;
			if(whatICan.b_ICanSee&&!rootmanager.b_IamAI)//只有可以看到主玩家的情况下才会
			{rootmanager.m_LockingTarget=GamePlaySingleton.mainplayerroot.m_Character;}
		}
	}

	public void DetectingWall()
	{
		// All three flags are cleared before the casts, so they reflect only this call; with no
		// locked target they stay false.
		rootmanager.b_HoldFire = false;                                                //发现有墙的话就不射击，但转身
		rootmanager.b_CharacterFacingWall = false;
		rootmanager.b_TurretFiringWall = false;
		if (rootmanager !=null && rootmanager.m_LockingTarget !=null)
		{
			RaycastHit hit;
			// The turret, body and target points are all set to height 3, so both linecasts run
			// level and ignore height differences.
			Vector3 turretpos = new Vector3(rootmanager.m_Turret.transform.position.x, 3, rootmanager.m_Turret.transform.position.z);
			Vector3 charactorpos = new Vector3(rootmanager.m_Character.transform.position.x, 3, rootmanager.m_Character.transform.position.z);
			Vector3 directiontarget = new Vector3(rootmanager.m_LockingTarget.position.x, 3, rootmanager.m_LockingTarget.position.z);
			LayerMask raycastmask;
			raycastmask = (1<<9)|(1<<12);
			if(Physics.Linecast(turretpos,directiontarget, out hit, raycastmask))       //炮塔到目标发射检测
			{
				// The wall flag is set when something other than the target is hit first and there
				// is either no current weapon or one that does not ignore walls.
				if(hit.transform != null&&hit.transform !=rootmanager.m_LockingTarget.transform)
				{	if(rootmanager.weaponhandler.weaponcontroller.GetCurrentWeapon()&&!rootmanager.weaponhandler.weaponcontroller.GetCurrentWeapon().IgnoreWallFire 
				    	 ||rootmanager.weaponhandler.weaponcontroller.GetCurrentWeapon()==null)
					{rootmanager.b_TurretFiringWall = true;	}
				}
			}
			
			if(Physics.Linecast(charactorpos,directiontarget, out hit, raycastmask))      //角色到目标发射检测
			{
				if(hit.transform != null&&hit.transform !=rootmanager.m_LockingTarget.transform)
				{
					if(rootmanager.weaponhandler.weaponcontroller.GetCurrentWeapon()&&!rootmanager.weaponhandler.weaponcontroller.GetCurrentWeapon().IgnoreWallFire
				    	 ||rootmanager.weaponhandler.weaponcontroller.GetCurrentWeapon()==null)
					{rootmanager.b_CharacterFacingWall = true;}
				}
			}
		}
	}
	public void GoToNextPatrolNode ()
	{		//巡逻状态下的移动的起点
		if(whatICan.m_PatrolPointList!=null&&whatICan.m_PatrolPointList.Count>0&&whatICan.m_PatrolPointList[0].Length>0)
		{
			int posindex=0;//播放循环的时候都是0
			//r.PatrolPointZone=1时 我方位置为左   2时为右 （设计师的策划测试图是从左到右的）
			//-------这里是ai多次移动的区别 在i.PatrolPointZone = AIManagerSingleton.AI_PatrolPointZone_Enemy之前有一个标志----这个是因为巡逻点的索引已经确定了的情况下还有区别 原因不明--
			//-------为什么要有这个顺序（从左到右和从右到左处于双方的前方区）
			if(rootmanager.playerFightStatus.playerstatus.m_rootTag=="Friend"
			   &&AIManagerSingleton.AI_PatrolPointZone_Friend!=0)
			{
				whatICan.PatrolPointZone = AIManagerSingleton.AI_PatrolPointZone_Friend;
			}
			else if(rootmanager.playerFightStatus.playerstatus.m_rootTag=="Enemy"
			        &&AIManagerSingleton.AI_PatrolPointZone_Enemy!=0)
			{
				whatICan.PatrolPointZone = AIManagerSingleton.AI_PatrolPointZone_Enemy;
			}
			// The zone picks the row: -1 gives m_posid % 2 + 1, so posid 4 gives row 1 and posid 5
			// gives row 2; zone 1 swaps them; any other zone keeps row 0.
			if(whatICan.PatrolPointZone==-1)
			{
				posindex =rootmanager.playerFightStatus.playerstatus.m_posid%2+1;//1||2的格局	
			}
			else if(whatICan.PatrolPointZone==1)
			{
				posindex =2-(rootmanager.playerFightStatus.playerstatus.m_posid%2);//与上面对号
			}
			if(whatICan.b_RandomPatrol)
			{
				int nextpatrol =0;
				// This keeps drawing until the index differs from crrtPatrolIndex, unless the row
				// holds a single node, which is then taken as it is.
				do{
					nextpatrol=whatICan.m_PatrolPointList[posindex][UnityEngine.Random.Range(0,whatICan.m_PatrolPointList[posindex].Length)].index;
				}while(nextpatrol == crrtPatrolIndex && whatICan.m_PatrolPointList[posindex].Length > 1);
				crrtPatrolIndex =nextpatrol;
								
			}
			else
			{
				//--------这里比较难理解，是因为之前单人和多人的执行都不太一样 ，单人是播放一次后执行下一个 ，多人是只执行一个写不同数量的老循环-----
				//----目前是写一个数量的新循环--------------2014.06.12--------
				crrtPatrolIndex++;
				// In order mode the counter steps once and wraps by position over row 0, then is
				// replaced by that node's stored index: with 3 nodes and a value of 2, 3 % 3 = 0
				// picks node 0's index.
				crrtPatrolIndex =whatICan.m_PatrolPointList[0][crrtPatrolIndex%whatICan.m_PatrolPointList[0].Length].index;
				
			}	
			// The row comes from posindex and the column from the index modulo 1000, so an index
			// of 1003 picks column 3 of that row.
			crrtPatrolNode = whatICan.m_PatrolPointList[posindex][(crrtPatrolIndex%1000)].transform;//巡逻点的选择（由上面的巡逻点顺序和循环或者随机演变）
			if(whatICan.m_PatrolPointList[0].Length==1)
			{
				rootmanager.m_Character.transform.localRotation =Quaternion.identity;//只有1个点不用走路
			}
			
		}
		else{
			rootmanager.m_Character.transform.localRotation =Quaternion.identity;//根据目标的方向旋转
		}

	}


	//----------找到这个npc的旗子
	public void FindMySpring()
	{
		
		if(whatICan.b_ICanBackToSpring)//没弹点不用找
		{
			if(whatICan.protectFlag!=null)
			{
				whatICan.protectFlagID =whatICan.protectFlag.flagIndex;
			}
			else{
				Debug.LogError("友情提示：：：： 您勾选了“b_ICanBackToSpring”， 但是没有给“protectFlag”拖入旗子信息。\n  建议修改，现在已经把b_ICanBackToSpring改成false");
				whatICan.b_ICanBackToSpring =false;
				return;
			}

			//		找索引5  所属宿主  false findtruenum=0 count=1，++   plugcount=count+num  false false             0
			//	   			4               false        1             2           false false     0
			//	   			3               true         2             2            ture  ture     3
			//	   			2               false        2             5            false false     5
			//	   			6               false        1             6	           false false     6 
			//	   			7               false        2             8          	false false     8
			//	   			8               false        3             11           false false     11
			//	   			9               false        4             14			false false     14
			//	   			10              false        5             17			false false     17 
			//	   			11              false        6             20			false	 false   20
			//	   			12              false        7             23			false false     23 
			int protectFlagId = whatICan.protectFlagID;
			int findtruenum =0;
			int countIndex =protectFlagId;
			// Starting at the protect flag, the loop walks outward while the current 1-based entry
			// of ObflagBlongFriend is 1, stopping at the first entry that is not 1. From flag 1 it
			// only climbs, and from the last flag it only descends.
			while(countIndex<=gamemastercareerlevel.ObflagBlongFriend.Length
			      &&countIndex>0&&gamemastercareerlevel.ObflagBlongFriend[countIndex-1]==1)
			{
					
					findtruenum++;
					
					if(protectFlagId==1)
					{
						countIndex = protectFlagId+findtruenum;
					}
					else if(protectFlagId ==gamemastercareerlevel.ObflagBlongFriend.Length)
					{
						countIndex = protectFlagId - findtruenum;
					}
					else {
						//从索引为1的就是偶数0，2,4,6,8
						//从索引为23的就是奇数1，3,5,7,9,11
						if(findtruenum%2==1)//因为偶数索引为假的索引数量会比奇数索引为假的数量多1
						{
							// Odd steps go below and even steps go above: with protectFlagId 3,
							// step 1 gives 3 - 1 = 2, step 2 gives 3 + 1 = 4, and step 3 gives 3 -
							// 2 = 1.
							countIndex = protectFlagId -(findtruenum+1)/2;//这样设计相对于的索引2为0当Friend=1时，也就是找到真的
						}
						else if(findtruenum%2==0)
						{
							countIndex = protectFlagId +findtruenum/2;
						}
						// Once one side runs out, the walk continues on the other side only: below
						// 1 it jumps to findtruenum + 1, and past the end it jumps to Length -
						// findtruenum.
						if(countIndex<1)
						{
							countIndex = findtruenum+1;
						}
						else if(countIndex >gamemastercareerlevel.ObflagBlongFriend.Length)
						{
							countIndex = gamemastercareerlevel.ObflagBlongFriend.Length-findtruenum;
						}
					}

			}
			//如果加法超过最大的索引值就没有用
			if(countIndex<=gamemastercareerlevel.ObflagBlongFriend.Length&&countIndex>0
			   && gamemastercareerlevel.flags != null)  //超过的加法要处理
			{
				m_SpringFlag =gamemastercareerlevel.flags[countIndex-1].transform;//就是顺序索引1对应的索引0
			} else {
				m_SpringFlag=null;
			}
		}
	}
	
	
	//------------呼叫方法
	//------延迟若干秒后锁定主玩家
	public void SeePlayer_By_NPcCalls (float delaytimer)
	{
		if(rootmanager.m_LockingTarget==null)
		{
			
			// The call is ignored while a target is already locked; a second call made before the
			// timer fires resets the delay.
			t_calledByNPCTimer = Time.time + delaytimer;
		}
	}
}
