/*
 * Previews the latest world chat message on a button and opens the world chat panel on click. On
 * start it registers itself with the game manager's message client to receive world chat tips, and
 * shows the last stored message as "nickname:content". Each later tip replaces the avatar, name
 * and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButton_WorldChat : MonoBehaviour ,IGetWorldChatMessageTip
{
		public GameObject panel_WorldChat;
		public GameObject tips_new;
		
		public Image img_Avatar;
		public Text txt_Name;
		public Text txt_NewMsg;

		private CC_GameManager gamemanager;
		
		private void Start ()
		{
			gamemanager = (CC_GameManager)GameObject.FindObjectOfType (typeof(CC_GameManager));
			gamemanager.rabbitmqclientmanager.iGetWorldChatMessageTip=this;

				txt_NewMsg.text = string.Empty;
				txt_Name.text = string.Empty;
				if (SocialSingleton.worldChatMessageList != null && SocialSingleton.worldChatMessageList.Count > 0) {
						txt_NewMsg.text = SocialSingleton.worldChatMessageList [SocialSingleton.worldChatMessageList.Count - 1].nickname + ":" + SocialSingleton.worldChatMessageList [SocialSingleton.worldChatMessageList.Count - 1].content;
				}
		}

	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick_OpenWorldChat ()
	{
		UIMethods.OpenPopUp (panel_WorldChat, null, false);
	}

	public void OnGetWorldChatMessageTip(UserInteractionDto dto)
	{ 
		// Unity's overloaded check is false once this component is destroyed, and the client still
		// holds the reference set in Start, so the method returns early.
		if(!this){return;}
			
		// avatar id / 100 selects the character and the full id its outlook; the sprite changes
		// only when both are found.
		int x=gamemanager.CharacterIndex_To_ListIndex(dto.aid/100);
		int y=gamemanager.OutlookIndex_To_ListIndex(dto.aid/100,dto.aid);
		if(x!=-1 && y!=-1 && img_Avatar!= null)
		{img_Avatar.sprite=gamemanager.characters[x]._characterOutlook[y].Avatar;}
		txt_Name.text = dto.nickname+":";
		txt_NewMsg.text = dto.content;
	}
	
}
