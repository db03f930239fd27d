/*
 * Binds room chat to an EnhancedScroller and sends messages. Start registers this as the
 * scroller's delegate and finds the managers. The send button filters the text and posts it to the
 * custom room. ShowPublicMessage schedules a delayed reload that LateUpdate runs, and the scroller
 * calls back for cell count, heights and views.
 */
using System;
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using Beebyte.Obfuscator;


public class RoomChatSlotController: MonoBehaviour,IEnhancedScrollerDelegate {
	public EnhancedScrollerCellView chatCellView;
	public EnhancedScroller m_scroller;
	public UnityEngine.UI.InputField inputfield;
	public UnityEngine.UI.Text roomName;

	ChatManager chatmanager;
	CC_GameManager gamemanager;

	EnhancedUI.SmallList<ChatMessageBase> _chatData;
	private int _reloadScrollerFrameCountLeft = -1;

	void  Start (){
		m_scroller.Delegate = this;
		roomName.text = StrUtil.GetText(FileType.Common, "房间名:") + PUNSingleton.customRoomName;
		chatmanager = (ChatManager)FindObjectOfType (typeof(ChatManager));
		if (FindObjectOfType (typeof(CC_GameManager))) {
			// Stays null when the scene has no CC_GameManager, and that null is passed to each
			// cell's SetData.
			gamemanager = (CC_GameManager)FindObjectOfType (typeof(CC_GameManager));
		}
  	}
			
	[SkipRename]
	public void Bttn_SendFriendMessage(){
		if (!chatmanager) {
			return;
		}
		if (string.IsNullOrEmpty (inputfield.text)) {
			return;
		}
		string str = inputfield.text;
		str = SentiWordsSingleton.s_CheckSentiWord (str);
		// The field is cleared only when the send reports success, so a rejected message stays for
		// another try.
		if (chatmanager.SendMessagePublic (str, PUNSingleton.customRoomName)) {
			inputfield.text = string.Empty;
		}
	}

	public void ShowPublicMessage(){
		if (_chatData == null) {
			return;
		}
		RectTransform rectTransform = m_scroller.GetComponent<RectTransform>();
		Vector2 curSize = rectTransform.sizeDelta;
		// The height is set to float.MaxValue and restored within the same call, before the
		// reload.
		rectTransform.sizeDelta = new Vector2 (curSize.x, float.MaxValue);
		rectTransform.sizeDelta = curSize;
		// Starting at 1, the first LateUpdate only counts down to 0. The second reloads and counts
		// down to -1, which stops further reloads.
		_reloadScrollerFrameCountLeft = 1;
		m_scroller.ReloadData();
	}

	// 聊天会上下抖动，Unity框架的诡异问题，目前的解决方法是延迟2帧reload
	private void LateUpdate() {
		if (_reloadScrollerFrameCountLeft != -1) {
			if (_reloadScrollerFrameCountLeft < 1) {
				m_scroller.ReloadData();
				m_scroller.ReloadData();
			}
			_reloadScrollerFrameCountLeft--;
		}
	}

	public int GetNumberOfCells(EnhancedUI.EnhancedScroller.EnhancedScroller scroller) {
		// Returns 0 while no data is set, so the scroller shows no cells.
		if (_chatData != null) {
			return _chatData.Count;
		}
		return 0;
	}
				
	public float GetCellViewSize(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex) {
		// Adds 100 to the message's own size, so a cellSize of 40 gives a 140-high cell.
		return _chatData [dataIndex].cellSize + 100;
	}
				
	public EnhancedUI.EnhancedScroller.EnhancedScrollerCellView GetCellView(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex, int cellIndex) {
		ChatSlotCellView cellView = null;
		cellView = scroller.GetCellView(chatCellView) as ChatSlotCellView;
		cellView.name = "RoomChat_" + cellIndex.ToString();
		cellView.transform.localPosition = Vector3.zero;
		cellView.SetData (dataIndex, _chatData [cellIndex],gamemanager);
		return cellView;
	}
}
