/*
 * Keeps a list of the projectiles an actor has fired. It declares Photon RPC and transmit hooks
 * for kills, assists, connection status, weapons and hero skills, all empty here, so they do
 * nothing unless overridden. DestoryTHEProject finds an actor by Photon view id across the scene
 * and drops one projectile from its list by projectile id.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetworkActor : Photon.PunBehaviour  {
	[HideInInspector]
	public GamePlayManager gameplaymanager;
	[HideInInspector]
	public Actor rootActor;
	[HideInInspector]
	public List<DamageBase>m_projectile;
	public void AddProject(DamageBase projectile)
	{
		m_projectile.Add (projectile);
	}
	public void RemoveProject(GameObject projectile)
	{
		m_projectile.Remove (projectile.GetComponent<DamageBase>());
	}

	public void DestoryTHEProject(int projectileid,int viewid)
	{
		// Scans every NetworkActor in the scene, so the cost grows with the number of actors.
		NetworkActor[] actors = (NetworkActor[])FindObjectsOfType(typeof(NetworkActor));
		for(int i =0;i<actors.Length;i++)
		{
			if(actors[i].GetComponent<PhotonView>().viewID == viewid)
			{
				// Destroyed projectiles compare equal to null in Unity, so they are pruned first
				// and Find below never touches them.
				actors[i].m_projectile.RemoveAll(item =>{return item==null;});
				if(actors[i].m_projectile != null && actors[i].m_projectile.Count != 0)
				{
					DamageBase find = actors[i].m_projectile.Find(item=>item.projectileId == projectileid);
					if(find!=null)
					{
						actors[i].m_projectile.Remove(find);
						// Only the first match is removed; if none is found, the scan goes on to
						// the other actors.
						break;
					}
				}
			}
		}
	}

	//同步网络角色的信息
	[PunRPC]
	public virtual void SyncKills(int kills,string deadname, PhotonMessageInfo info)
	{
		//主机函数
	}
	
	[PunRPC]
	public virtual void TSyncHelps(int helps, PhotonMessageInfo info)
	{
		//主机函数
	}

	//同步网络连接状态
	public virtual void TransmitPlayerConnectStatus(bool connect)
	{
		//主机函数
	}
	
	[PunRPC]
	public virtual void SyncPlayerConnectStatus(int connect)
	{
		//主机函数
	}

	//给一个测试方法
	public virtual void TransmitSoundTest(byte[] bytes)
	{
		//主机函数
	}
	
	[PunRPC]
	public virtual void SyncSoundTest(byte[] bytes)
	{
		//主机函数
	}


	//传输方法related

	public virtual void Transmit_SyncTakingWeapon(TakingWeaponAttribute[] weapon,bool posIdIsOne = false)
	{
		//只有主机
	}
	
	[PunRPC]
	public virtual void SyncWeaponTaking(int w1index,int w1level,int w2index,int w2level,int w3index,int w3level,float charcterscale)
	{
		//主机函数
		
	}
	
	//英雄技能专利 ,进入比赛的设置
	public virtual void Transmit_SyncTakingHeroSkill(TakingHeroSkillAttribute[] heroskill)
	{
		//只有主机
	}
	
	[PunRPC]
	public virtual void SyncTakingHeroSkill(int h1index,int h1level,int h1_big,int h1num,
	                                        int h2index,int h2level,int h2_big,int h2num,
	                                        int h3index,int h3level,int h3_big,int h3num)
	{
		//主机函数
		
	}
}
