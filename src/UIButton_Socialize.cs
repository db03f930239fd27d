/*
 * Shows a chat tip on the social button when a friend has unread messages at start, or when
 * ShowGetMessageTips is called for a message that is not world chat; clicking the button hides the
 * tip.
 */
using UnityEngine;

public class UIButton_Socialize : MonoBehaviour {

	public GameObject chatTips;
	
	public UnityEngine.UI.Text txt_WorldMessageShortcut;

	// Use this for initialization
	void Start () {
		chatTips.SetActive (false);
		if (SocialSingleton._friendList != null) {
			for (int i = 0; i < SocialSingleton._friendList.Count; i++) {
				if (SocialSingleton._friendList [i].b_newMsg == true) {
					// The first friend with an unread message is enough, so the scan stops there.
					ShowGetMessageTips (false);
					return;
				}
			}
		}	
	}

	public void ShowGetMessageTips(bool worldmsg)
	{
		if(!worldmsg)
		{
			chatTips.SetActive(true);		
		}
	}

	[Beebyte.Obfuscator.SkipRenameAttribute]
	public void BttnClick()
	{
		chatTips.SetActive(false);
	}
}
