/*
 * Runs the world chat panel. On Start it restores the unsent draft kept in SocialSingleton, makes
 * itself the scroller's data source, loads the shared worldChatMessageList and registers with the
 * game manager's rabbitmqclientmanager to be told of new messages, each of which triggers a full
 * reload. Update shows a countdown overlay while SocialSingleton.latestSendWorldChatTimer lies in
 * the future, and sending is refused during that time.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using Beebyte.Obfuscator;

public class UIPanel_Communication_WorldChat : MonoBehaviour,IGetWorldChatMessage,IEnhancedScrollerDelegate {

	public EnhancedScrollerCellView chatCellView;
	public EnhancedScroller scroller;
	public InputField inputfield_chat;
	public GameObject BlockPanel;
	public Text txt_CountDown;
	CC_GameManager gamemanager;
	
	void Start()
	{
		gamemanager = (CC_GameManager)GameObject.FindObjectOfType (typeof(CC_GameManager));
		if (!string.IsNullOrEmpty (SocialSingleton.latestWorldChatMessage)) {
			inputfield_chat.text = SocialSingleton.latestWorldChatMessage;
		}

		scroller.Delegate = this;
		scroller.ReloadData ();
		gamemanager.rabbitmqclientmanager.iGetWorldChatMessage = this;
	}

	void Update()
	{
		if (SocialSingleton.latestSendWorldChatTimer > Time.time)
		{
			BlockPanel.SetActive(true);
			// Remaining seconds are truncated by the int cast, so a timer of 12.7 at time 10.0
			// shows "2".
			txt_CountDown.text =((int)(SocialSingleton.latestSendWorldChatTimer - Time.time)).ToString();
		}
		else
		{
			BlockPanel.SetActive(false);
		}

	}
	[SkipRename]
	public void OnInputFieldEndEdit()
	{
		string message = inputfield_chat.text;
		SocialSingleton.latestWorldChatMessage = message;
	}
	[SkipRename]
	public void BttnClick_SendWorldChat()
	{
		// The same cooldown the overlay shows; clicks during it are dropped without a tip.
		if (SocialSingleton.latestSendWorldChatTimer>Time.time) {
			return;	
		}
		string message = inputfield_chat.text;
		if (string.IsNullOrEmpty (message)) {
			TipsCenterManager.instance.ShowTips("内容为空");
			return;	
		}
		message = SentiWordsSingleton.s_CheckSentiWord (message);
		// Length is checked after filtering, so the filtered text, not the typed text, must stay
		// under 200 characters.
		if (message.Length>=200) {
			TipsCenterManager.instance.ShowTips("请不要超过200字");
			return;	
		}
		
		gamemanager.rabbitmqclientmanager.WorldChat_SendMessage (message,null,-1);
		// Clearing the stored draft stops Start from restoring a message that was already sent.
		SocialSingleton.latestWorldChatMessage = null;
		inputfield_chat.text = null;
	}

	#region scroller
	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		if (SocialSingleton.worldChatMessageList != null) {
			return SocialSingleton.worldChatMessageList.Count;	
		}
		return 0;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 155;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{		
		WorldChatSlotCellView cellView = null;
		cellView = scroller.GetCellView (chatCellView) as WorldChatSlotCellView;
		cellView.name = "ChatMessage_" + dataIndex.ToString ();
		cellView.transform.localPosition = Vector3.zero;
		cellView.SetData (dataIndex, SocialSingleton.worldChatMessageList [dataIndex], gamemanager);
		return cellView;
	}
	#endregion

	#region IGetWorldChatMessage
	public void OnGetWorldChatMessage(UserInteractionDto dto)
	{
		// Unity's bool check is false once this component is destroyed, so a callback after the
		// panel closes does nothing.
		if (!this) {
			return;
		}
		scroller.ReloadData();
	}
	#endregion
}
