/*
 * Fills one row of the social friend list from a friend record and opens a chat with that friend
 * when the row is clicked. SetData shows the name, or the uid when the nickname is empty, along
 * with the cup tier, avatar and online state, and turns on the tweener and the new-message marker
 * while the friend has unread messages. The chat button clears that flag and stops the tweener.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using CydaLin;


public class FriendListSlotCellView:EnhancedScrollerCellView
{
	public Text fiendName;
	public Text txt_friendCupTier;
	public Text txt_friendStatus;
	public Image img_cupTier;
	public Image img_FriendOnline;
	public Image b_newMsgTips;
	
	public Image img_Avatar;

	public Tweener  tweener;
	public Button buttonChat;

	public FriendDataBase m_frienddata;

	UIPanel_Communication_FriendList panel_main;
	
	public void SetData(FriendDataBase database,CC_GameManager gamemanager,UIPanel_Communication_FriendList panelmain)
	{
		panel_main = panelmain;
		m_frienddata=database;
		tweener.enabled=m_frienddata.b_newMsg;
		 	
		fiendName.text=!string.IsNullOrEmpty(m_frienddata.friendBaseData.nickname)? m_frienddata.friendBaseData.nickname:m_frienddata.friendBaseData.uid.ToString();
		
		
		// crrtcuptie is used directly as an index into cupTies, so it must be within that list's
		// range.
		txt_friendCupTier.text=gamemanager.cupTies[m_frienddata.friendBaseData.crrtcuptie].CupTieName;
		img_cupTier.sprite=gamemanager.cupTies[m_frienddata.friendBaseData.crrtcuptie].CupIcon;
		// An avatarid of 0 skips the lookup and leaves the cell's current sprite; otherwise
		// avatarid / 100 selects the character and the full id selects its outlook.
		if (m_frienddata.friendBaseData.avatarid != 0) {
			int x = gamemanager.CharacterIndex_To_ListIndex (m_frienddata.friendBaseData.avatarid / 100);
			if (x != -1) {
				int y = gamemanager.OutlookIndex_To_ListIndex (m_frienddata.friendBaseData.avatarid / 100, m_frienddata.friendBaseData.avatarid);
				if (y != -1) {
					img_Avatar.sprite = gamemanager.characters [x]._characterOutlook [y].Avatar;
				}
			}
		}
		img_Avatar.color=m_frienddata.b_online? Color.white: Color.grey;
		img_FriendOnline.color=m_frienddata.b_online? Color.green: Color.red;

		b_newMsgTips.gameObject.SetActive (m_frienddata.b_newMsg);

		txt_friendStatus.text=m_frienddata.friendstatus == FriendStatusEnum.InBattle ? "战斗中" : string.Empty;
	}

		
	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenChatPanel()
	{
		panel_main.OnButtonClick_OpenChatPanel (m_frienddata);
		m_frienddata.b_newMsg = false;
		tweener.enabled = false;
		// Only x is reset to 0; y and z keep their current values.
		transform.localPosition = new Vector3(0, transform.localPosition.y,transform.localPosition.z);
	}
}
