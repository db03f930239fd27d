/*
 * Shows one friend as a row in the battle invite list and lets the player invite them. SetData
 * stores the friend record and parent panel, marks the friend InRoom if a Photon room player's
 * "pid" property matches their uid, then Refresh fills in the name, cup tier, avatar, status and
 * online colour. Inviting sets the status to Invited, sends a battle request through the game
 * manager's message client, and starts a five-second block that Update counts down.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;


public class FriendListBattleSlotCellView:EnhancedScrollerCellView
{
	string friendUid;
	public Text fiendName;
	public Text txt_friendCupTier;
	public Text txt_friendStatus;
	public Image img_cupTier;
	public Image img_FriendOnline;
	public Image img_Avatar;
	public bool b_inRoom;

	private UIPanel_Battle_Friend panelMain;
	private FriendDataBase m_frienddatabase;


	/// <summary>
	/// Zero means no block; any other value is the Time.time at which the invite block ends.
	/// </summary>
	private float timer_MsgSend = 0;
	void Update()
	{
		// While the end time lies ahead, the block panel shows the whole seconds left, truncated:
		// with 3.7 s left it shows 3. Once that time has passed, the timer is reset to 0 and the
		// panel hides.
		if(timer_MsgSend >= Time.time && timer_MsgSend!=0)
		{
			panel_Block.SetActive(true);
			txt_CountDown.text = ((int)(timer_MsgSend - Time.time)).ToString();
		}else if(timer_MsgSend < Time.time && timer_MsgSend!=0)
		{
			timer_MsgSend = 0;
			panel_Block.SetActive(false);
		}
	}
	public GameObject panel_Block;
	public Text txt_CountDown;
	
	public void SetData(FriendDataBase frienddata,UIPanel_Battle_Friend panelmain)
	{
		m_frienddatabase = frienddata;
		panel_Block.SetActive(false);
		panelMain = panelmain;
		AmiInTheRoom ();
		Refresh ();
	}
	void Refresh()
	{
		if(!string.IsNullOrEmpty(m_frienddatabase.friendBaseData.nickname)){
			fiendName.text = m_frienddatabase.friendBaseData.nickname;}
		else {
			fiendName.text = m_frienddatabase.friendBaseData.uid.ToString();}
		txt_friendCupTier.text = panelMain.GameManager.cupTies[m_frienddatabase.friendBaseData.crrtcuptie].CupTieName;
		img_cupTier.sprite = panelMain.GameManager.cupTies[m_frienddatabase.friendBaseData.crrtcuptie].CupIcon;
		// avatarid / 100 gives the character, and the full id picks its outlook: avatarid 1203
		// looks up character 12. A -1 from either lookup keeps the current sprite.
		int x=panelMain.GameManager.CharacterIndex_To_ListIndex(m_frienddatabase.friendBaseData.avatarid/100);
		if(x!=-1)
		{
			int y=panelMain.GameManager.OutlookIndex_To_ListIndex(m_frienddatabase.friendBaseData.avatarid/100,m_frienddatabase.friendBaseData.avatarid);
			if(y!=-1)
			{
				img_Avatar.sprite=panelMain.GameManager.characters[x]._characterOutlook[y].Avatar;
			}
		}
		// Each of the four statuses has its own label, and any other status shows empty text. The
		// colour is green for InRoom, red for Rejected and yellow otherwise.
		txt_friendStatus.text = m_frienddatabase.friendstatus == FriendStatusEnum.InBattle ?  "战斗中" :m_frienddatabase.friendstatus == FriendStatusEnum.InRoom ? "已加入房间" : m_frienddatabase.friendstatus == FriendStatusEnum.Invited ? "已邀请" : m_frienddatabase.friendstatus == FriendStatusEnum.Rejected ? "已拒绝" : string.Empty ;
		txt_friendStatus.color = m_frienddatabase.friendstatus == FriendStatusEnum.InRoom ? Color.green :  m_frienddatabase.friendstatus == FriendStatusEnum.Rejected ? Color.red : Color.yellow ;
		img_FriendOnline.color = m_frienddatabase.b_online ? Color.green : Color.red;
	}

	public void AmiInTheRoom()
	{
		b_inRoom = false;
		if(PhotonNetwork.inRoom)
		{
			for(int i=0; i <PhotonNetwork.playerList.Length;i++)
			{
				if(PhotonNetwork.playerList[i].customProperties["pid"].ToString()== m_frienddatabase.friendBaseData.uid.ToString())
				{
					m_frienddatabase.friendstatus = FriendStatusEnum.InRoom;	
					b_inRoom = true;
				}
			}
		}		
	}

	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_InviteFriend()
	{
		if(panelMain.b_RoomIsFull)
		{	
			TipsCenterManager.instance.ShowTips("房间已满");
			return;
		}
			
		if(b_inRoom)
		{
			m_frienddatabase.friendstatus = FriendStatusEnum.InRoom;
			TipsCenterManager.instance.ShowTips("已在房间中");
			Refresh();
			return;
		}
		m_frienddatabase.friendstatus = FriendStatusEnum.Invited;
		Refresh();

		// The request joins the room name and the current time with "#", and addresses the friend
		// as deviceid "." uid.
		panelMain.GameManager.rabbitmqclientmanager.FriendInteractions_AskForBattle (PUNSingleton.customRoomName + "#" + GameTimeSingleton.now().ToString(),m_frienddatabase.friendBaseData.deviceid+"."+ m_frienddatabase.friendBaseData.uid.ToString());
		timer_MsgSend = Time.time + 5;
	}
	
}
