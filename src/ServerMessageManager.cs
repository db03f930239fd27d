using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// Shows pending friend and battle messages one at a time; every answer handler calls
/// ReadNextMessage to move to the next.
/// </summary>
public class ServerMessageManager : MonoBehaviour {
	public UIButton_Email emailSystem;

	public GameObject UIPop_AskAddFriend;
	public GameObject UIPop_AskJoinBattle;
	private CC_GameManager gamemanager;
	public CC_GameManager gameManager{
		get{
			return gamemanager;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Marks the network as not connected whenever this scene object starts.
		GamePlaySingleton.b_ConnectNetwork=false;
		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
		ReadNextMessage();
	}

	/// <summary>
	/// Takes only the head of the queue and removes it once handled; the next message waits for an
	/// answer handler, except after a "delt" message, which moves straight on.
	/// </summary>
	public void ReadNextMessage(){
		if (SocialSingleton.friendRequestMessageList!=null && SocialSingleton.friendRequestMessageList.Count>0){
			FriendRequestMsgBase requestbase=SocialSingleton.friendRequestMessageList[0];
			
			// Statuses "0", "1" and "-1" are friend requests; "delt" removes a friend without a
			// popup; "rjb" is a declined battle invite; any other status is taken as a battle
			// invite.
			if (requestbase.requeststatus=="0" || requestbase.requeststatus=="1" || requestbase.requeststatus=="-1"){
				GameObject tipsObj=UIMethods.OpenPopUp_Tips(UIPop_AskAddFriend,null);
				tipsObj.GetComponent<UIPop_FriendMessage>().Initial(this,requestbase);
			}
			else if (requestbase.requeststatus=="delt"){
				SocialSingleton.RemoveFriendUid(requestbase.askuid);
				SocialSingleton.RemoveFriendBaseInfo(requestbase.askuid);
				gamemanager.rabbitmqclientmanager.WriteFriendListInfo();
				
				UIPanel_Communication communication=(UIPanel_Communication)FindObjectOfType(typeof(UIPanel_Communication));
				if (communication){
					// The list is refreshed here because the "delt" path opens no popup.
					communication.ForceRefreshFriendList(true);
				}
			}
			else if (requestbase.requeststatus=="rjb"){
				GameObject tipsObj=UIMethods.OpenPopUp_Tips(UIPop_AskJoinBattle,null);
				tipsObj.GetComponent<UIPop_JoinBattleMsg>().Initial(requestbase,false,this);
			}
			else{
				GameObject tipsObj=UIMethods.OpenPopUp_Tips(UIPop_AskJoinBattle,null);
				tipsObj.GetComponent<UIPop_JoinBattleMsg>().Initial(requestbase,true,this);
			}
			SocialSingleton.friendRequestMessageList.Remove(requestbase);
			if (requestbase.requeststatus=="delt"){
				ReadNextMessage();
			}
		}
	}
		
	public void Answer_Agree(string uid,string deviceid){
		// The server key is built as deviceid + "." + uid.
		gamemanager.rabbitmqclientmanager.FriendInteractions_Agree(deviceid+"."+uid);
		SocialSingleton.AddNewFriendUid(uid);
		gamemanager.rabbitmqclientmanager.WriteFriendListInfo();
		// Fetches the new friend's profile so their entry can be filled in.
		gamemanager.rabbitmqclientmanager.ReadBaseInfo(long.Parse(uid),null);
		
		ReadNextMessage();
	}
	
	public void Answer_Reject(string uid,string deviceid){
		gamemanager.rabbitmqclientmanager.FriendInteractions_Reject(deviceid+"."+uid);
		ReadNextMessage();
	}
	
	public void Answer_RejectBattle(string uid,string deviceid){
		gamemanager.rabbitmqclientmanager.FriendInteractions_RejectBattle(deviceid+"."+uid);
		ReadNextMessage();
	}
	
	/// <summary>
	/// An accepted request keeps the target as a friend, saves the friend list and fetches the
	/// target's profile; any other reply drops the uid locally and saves the friend list.
	/// </summary>
	public void Answer_OK(bool b_gotagreemsg, string gottargetuid){
		if (b_gotagreemsg){
			SocialSingleton.AddNewFriendUid(gottargetuid);
			gamemanager.rabbitmqclientmanager.WriteFriendListInfo();
			gamemanager.rabbitmqclientmanager.ReadBaseInfo(long.Parse(gottargetuid),null);
		}
		else{
			SocialSingleton.RemoveFriendUid(gottargetuid);
			gamemanager.rabbitmqclientmanager.WriteFriendListInfo();
		}
		
		ReadNextMessage();
	}
	
	public void OnSendAskRequest(string result){
		// A "0" result stops the queue from moving on.
		if (result=="0"){
			return;
		}
		
		ReadNextMessage();
	}
	
	public void OnAskRequestFriendFailed(){
	}
}
