using UnityEngine;

/// <summary>
/// Takes the messages Photon Chat delivers into the chat log (SocialSingleton._friendChatData) and
/// tells the chat panel: public ones by channel (the world channel or another), private ones as
/// coming from their sender, whose friend entry is marked unread.
/// </summary>
public class ChatMessageDistributer : MonoBehaviour {

	public void GetPublicMessage (string channelName, string[] senders, object[] messages) {
		for (int i = 0; i < messages.Length; i++) {
			SocialSingleton._friendChatData.Add (new ChatMessageBase () {
				senderuid = senders [i],
				message = messages [i].ToString (),
			});
		}
		UIPanel_Socialize panel = (UIPanel_Socialize)FindObjectOfType (typeof(UIPanel_Socialize));
		if (panel) {
			panel.GetPublicMessage (channelName == SocialSingleton.ChatChannel_World);
		}
	}

	public void GetPrivateMessage (string sender, string message, string channelName) {
		SocialSingleton._friendChatData.Add (new ChatMessageBase () {
			senderuid = sender,
			receiveruid = PlayerSingleton.player_UID.ToString (),
			receivername = PlayerSingleton.player_NickName,
			message = message,
		});
		for (int i = 0; i < SocialSingleton._friendList.Count; i++) {
			if (SocialSingleton._friendList [i].friendBaseData.uid.ToString () == sender) {
				SocialSingleton._friendList [i].b_newMsg = true;
			}
		}
		SocialSingleton.LatestChattingFriendUid = sender;

		UIPanel_Socialize panel = (UIPanel_Socialize)FindObjectOfType (typeof(UIPanel_Socialize));
		if (panel) {
			panel.GetPrivateMessage ();
		}
	}
}
