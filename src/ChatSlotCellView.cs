using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Chat list cell with separate layouts for the player's own messages and for others' messages.
/// </summary>
public class ChatSlotCellView : EnhancedScrollerCellView
{

    public GameObject panel_chat_Other;
    public GameObject panel_chat_Mine;
    
    public Text senderName_O;
    public Text senderName_M;

    public Text message_O;
    public Text message_M;

    public RectTransform textRectTransform_O;
    public RectTransform textRectTransform_M;

    public RectOffset textBuffer;

    /// <summary>
    /// Height of the shown text rect, captured in SetData and used as the cell size.
    /// </summary>
    private float textY;

    public GameObject panel_AddFriend;
    public GameObject button_addFriend;

    public Text txt_Result;

    private bool IamMe;

    void Start()
    {
        panel_AddFriend.SetActive(false);
        txt_Result.text = string.Empty;
    }

    /// <summary>
    /// Set the data for this cell view
    /// </summary>
    /// <param name="dataIndex">Data index.</param>
    /// <param name="data">Data.</param>
    public void SetData(int dataindex, ChatMessageBase data ,CC_GameManager gamemanager)
    {
        // cache the index that we are currently representing

        dataIndex = dataindex;
        // A sender who is a friend gets the friend's nickname, replacing the name in the message
        // data.
        if (SocialSingleton._friendList != null) {
            for (int i = 0; i < SocialSingleton._friendList.Count; i++) {
                if (data.senderuid == SocialSingleton._friendList [i].friendBaseData.uid.ToString ()) {
                    data.sendername = SocialSingleton._friendList [i].friendBaseData.nickname;
                }
            }
        }
        // The sender UID is compared with the player's own UID as strings.
        if (string.Compare (data.senderuid, PlayerSingleton.player_UID.ToString ()) == 0) {// show the send message
            panel_chat_Other.SetActive (false);
            panel_chat_Mine.SetActive (true);

            senderName_M.text = PlayerSingleton.player_NickName;
            message_M.text = data.message;
			message_M.font=SystemSingleton.m_Font;

            // The rect height is read at the moment the text is set, so layout must already be up
            // to date for the size to match the new text.
            textY = Mathf.Abs(textRectTransform_M.rect.height);
            IamMe = true;
        } else {
            panel_chat_Other.SetActive (true);
            panel_chat_Mine.SetActive (false);

            // Falls back to the sender UID when there is no sender name.
            senderName_O.text = string.IsNullOrEmpty (data.sendername) ? data.senderuid : data.sendername;
            message_O.text = data.message;
			message_O.font=SystemSingleton.m_Font;

            textY = Mathf.Abs (textRectTransform_O.rect.height);
            IamMe = false;
            if (button_addFriend) {
                button_addFriend.SetActive (true);
            }
            if (SocialSingleton._friendList != null) {
                for (int i = 0; i < SocialSingleton._friendList.Count; i++) {
                    // The add-friend button is hidden when the shown name matches a friend's UID
                    // or nickname.
                    if (SocialSingleton._friendList [i].friendBaseData.uid.ToString () == senderName_O.text || SocialSingleton._friendList [i].friendBaseData.nickname == senderName_O.text) {
                        if (button_addFriend) {
                            button_addFriend.SetActive (false);
                        }
                    }
                }
            }
        }
		// The size is stored on the message data so the scroller can size this row from it.
		data.cellSize = GetCellSize();
    }

    /// <summary>
    /// Used by the scroller to calculate the size of this cell, must return the same value each time it's called
    /// </summary>
    /// <returns>The size of this cell in the current layout (width for Horizontal, height for Vertical)</returns>
    public float GetCellSize()
    {
        float size = textY;
		if(size>0)
			size+=textBuffer.top+textBuffer.bottom;
        return textY;
    }
}
