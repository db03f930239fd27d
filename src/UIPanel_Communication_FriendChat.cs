using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using Beebyte.Obfuscator;

/// <summary>
/// Chat view for one friend; Initial must run before the scroller asks for cells, since the cell
/// callbacks read _chatData and m_BaseInfo.
/// </summary>
public class UIPanel_Communication_FriendChat : MonoBehaviour,IEnhancedScrollerDelegate
{
	public GameObject playerBaseDataInfo;
	public EnhancedScrollerCellView chatCellView;
	public EnhancedScroller scroller;
	public Text txt_FriendName;
	public Image img_FriendAvatar;
	public InputField inputfield;
	
	private CC_GameManager gamemanager;
	SmallList<ChatMessageBase> _chatData;
	FriendDataBase m_BaseInfo;
	int _reloadScrollerFrameCountLeft = -1;
	public void Initial(FriendDataBase frienddatabase)
	{
		m_BaseInfo = frienddatabase;
		scroller.Delegate=this;
		gamemanager = (CC_GameManager)GameObject.FindObjectOfType (typeof(CC_GameManager));
		// Falls back to the uid when the friend has no nickname, so the title is never blank.
		txt_FriendName.text = string.IsNullOrEmpty (m_BaseInfo.friendBaseData.nickname)?m_BaseInfo.friendBaseData.uid.ToString():m_BaseInfo.friendBaseData.nickname;

		// The avatar id encodes the character as avatarid/100, e.g. 1203 gives character 12; the
		// full id selects the outlook.
		int chracterindex = gamemanager.CharacterIndex_To_ListIndex (m_BaseInfo.friendBaseData.avatarid/100);
		// Either lookup may return -1, in which case the previous sprite is kept.
		if(chracterindex!=-1)
		{
			int outlookindex = gamemanager.OutlookIndex_To_ListIndex(m_BaseInfo.friendBaseData.avatarid/100,m_BaseInfo.friendBaseData.avatarid);
			if(outlookindex!= -1)
			{
				img_FriendAvatar.sprite = gamemanager.characters[chracterindex]._characterOutlook[outlookindex].Avatar;
			}
		}
		// Offline friends are shown with a grey avatar.
		img_FriendAvatar.color = m_BaseInfo.b_online ? Color.white : Color.grey;
		ShowPublicMessage ();
	}

	public void ShowPublicMessage()
	{
		// Rebuilt from the shared list on every call, so messages added elsewhere appear on the
		// next refresh.
		_chatData = new SmallList<ChatMessageBase> ();

		if (SocialSingleton._friendChatData != null) {
			for(int i=0;i<SocialSingleton._friendChatData.Count;i++)
			{
				// Keeps messages sent by the friend, plus those the local player sent to the
				// friend; the friend's messages are not checked against the receiver.
				if(m_BaseInfo.friendBaseData.uid.ToString()==SocialSingleton._friendChatData[i].senderuid ||
				   (m_BaseInfo.friendBaseData.uid.ToString()==SocialSingleton._friendChatData[i].receiveruid && PlayerSingleton.player_UID.ToString() == SocialSingleton._friendChatData[i].senderuid) )
				{
					_chatData.Add(SocialSingleton._friendChatData[i]);
				}
			}
		}

		// Never true here, since the list was just created above.
		if (_chatData == null) {
			return;	
		}

		// temporarily set the height of the scroller so all the cells will fit on the screen
		var rectTransform = scroller.GetComponent<RectTransform>();
		var vOldSize = rectTransform.sizeDelta;
		rectTransform.sizeDelta = new Vector2(vOldSize.x, float.MaxValue);

		// tell the scroller to reload now that we have the data
		scroller.ReloadData();

		// set the size back to the original value
		rectTransform.sizeDelta = vOldSize;
		// it can take two frames to recalculate the content size, so we will try to jump to the end after one frame and once more in two frames
		_reloadScrollerFrameCountLeft = 1;
	}

	void LateUpdate()
	{
		// if we've done the first of two reloads, do the second one now            
		if (_reloadScrollerFrameCountLeft != -1) {

			// Runs on the second and third LateUpdate after a reload (counter 1, then 0), then
			// stops at -1.
			if (_reloadScrollerFrameCountLeft < 1) {

				// the content size should be recalculated by now, so do the reload now
				scroller.ReloadData ();
				scroller.ReloadData ();

				// see if we can jump to the end
				if (_chatData.Count > 5) {
					// Leaves the last five messages in view; with five or fewer everything already
					// fits.
					scroller.JumpToDataIndex (_chatData.Count-5, 0, 0, true, EnhancedScroller.TweenType.immediate, 0f);
				}
			}

			// decrement our frame count so we can stop at -1
			_reloadScrollerFrameCountLeft--;
		}
	}
	[SkipRename]
	public void Bttn_SendFriendMessage()
	{
		if (string.IsNullOrEmpty (inputfield.text)) {
			return;	
		}
		string message = inputfield.text;
		// The filtered text is what gets stored locally and sent, so both sides see the same
		// words.
		message = SentiWordsSingleton.s_CheckSentiWord (message);

		if (SocialSingleton._friendChatData == null) {
			SocialSingleton._friendChatData = new SmallList<ChatMessageBase>();	
		}
		// Added to the shared list before sending so ShowPublicMessage below picks it up.
		SocialSingleton._friendChatData.Add (new ChatMessageBase{ senderuid = PlayerSingleton.player_UID.ToString (), sendername = PlayerSingleton.player_NickName,
			senderdeviceid = PlayerSingleton.player_DeviceID, receiveruid = m_BaseInfo.friendBaseData.uid.ToString (), receivername = m_BaseInfo.friendBaseData.nickname,
			receiverdeviceid = m_BaseInfo.friendBaseData.deviceid, message = message });	

		// The destination is built as deviceid + "." + uid.
		gamemanager.rabbitmqclientmanager.FriendCommunication_SendMessage (m_BaseInfo.friendBaseData.deviceid+"."+m_BaseInfo.friendBaseData.uid.ToString(), message);
		inputfield.text = string.Empty;

		ShowPublicMessage ();
	}
	[SkipRename]
	public void Bttn_OpenFriendBaseDataInfo()
	{
		if (playerBaseDataInfo) {
			UIPanel_PlayerBaseDataInfo playerInfo = UIMethods.OpenPopUp (playerBaseDataInfo, null, false).GetComponent<UIPanel_PlayerBaseDataInfo> ();
			playerInfo.Initial (m_BaseInfo.friendBaseData, gamemanager, true);
		}
	}

	#region scroller
	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		if (_chatData != null) {
			return _chatData.Count;	
		}
		return 0;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Cells without a measured size get 200; otherwise 100 is added for padding, e.g. 80
		// becomes 180.
		return (_chatData [dataIndex].cellSize <= 0) ? 200 : _chatData[dataIndex].cellSize+100f;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{		
		ChatSlotCellView cellView = null;
		cellView = scroller.GetCellView (chatCellView) as ChatSlotCellView;
		cellView.name = "ChatMessage_" + dataIndex.ToString ();
		cellView.transform.localPosition = Vector3.zero;
		cellView.SetData (dataIndex, _chatData[dataIndex], gamemanager);
		return cellView;
	}
	#endregion

}
