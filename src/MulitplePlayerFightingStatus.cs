/*
 * Fills in the owner identity of playerstatus on the first call to Inz only: the root tag, an
 * owner id and whether this client controls the character. When networked, the id is the
 * NetworkActor's Photon view id. Offline it is chosen by player type: the main player gets 0, NPCs
 * are numbered from a shared counter, Boss gets -10 and Monster gets -20.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


//角色的战力状况
public class MulitplePlayerFightingStatus : BaseMultiplePlayerFightingStatus {
	public NetworkActor networkplayer;
	private bool initialized = false;
	private Actor rootplayermanager;
	public void Inz()
	{	//该方法在multiple中的playerapperance中的inz方法第三行被执行（暂时）----第一个被执行的inz----大致判定是

		if(initialized){return;}//已ini跳过
		rootplayermanager = GetComponent<Actor>();
		if (GamePlaySingleton.b_ConnectNetwork) {
						networkplayer = transform.GetComponent<NetworkActor> ();
						//角色被创建就立即赋值
						playerstatus.m_rootTag = transform.root.tag;
						playerstatus.Obm_ownerId = networkplayer.photonView.viewID;
						// AI actors are never marked as mine, even when this client owns their
						// view.
						playerstatus.Obm_isMine = rootplayermanager.b_IamAI ? false : networkplayer.photonView.isMine;
				} else {
						playerstatus.m_rootTag = transform.root.tag;
						if(rootplayermanager.playerType == PlayerType.MainPlayer){
								playerstatus.m_PlayerName = PlayerSingleton.player_ShowingUserName;//单体是用户名
								playerstatus.Obm_ownerId = 0;
								playerstatus.Obm_isMine = true;//主玩家直接为真
						}else if(rootplayermanager.playerType == PlayerType.NPC)
						{
								// The static counter is raised before use, so each offline NPC
								// gets an id one above the previous NPC's.
								GamePlaySingleton.npcNumber++;
								playerstatus.Obm_ownerId =GamePlaySingleton.npcNumber;
								playerstatus.Obm_isMine =false;
						}else if(rootplayermanager.playerType == PlayerType.Boss)
						{
								playerstatus.m_PlayerName = StrUtil.GetText(FileType.HeroIntro,rootplayermanager.gameplaymanager.gamemanager.dailyChallenge_Boss[PlayerGameDataSingleton.playergamedata_antiBossData.crrttier].BossTierName);
								playerstatus.Obm_ownerId =-10;
						}else if(rootplayermanager.playerType == PlayerType.Monster)
						{
								playerstatus.Obm_ownerId =-20;
						} 
				}		
		initialized=true;

		}

}
