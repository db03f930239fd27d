/*
 * Runs the in-room chat box. The send button filters the typed text through the sensitive-word
 * check and passes it to PhotonManager_ChatField. Each received message is appended to the shared
 * SocialSingleton._roomChatMessage history, which is trimmed and then redrawn in full by cloning a
 * template row per entry. The input field is shown only while the client is in a Photon room.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIMod_ChatField : MonoBehaviour
{
    public PhotonManager_ChatField manager;
    public InputField input_ChatMessage;

    //竖起聊天框
    public GameObject chatitemcopy;
    public Scrollbar scrollbar;
    private List<UIItem_RoomChatMessage> m_roomchatmessage;

    void Start()
    {
        // Start replaces any earlier shared history, so opening this panel begins with an empty
        // chat.
        SocialSingleton._roomChatMessage = new List<RoomChatMessageBase>();
        m_roomchatmessage = new List<UIItem_RoomChatMessage>();
    }
    private void Update()
    {
        input_ChatMessage.gameObject.SetActive(PhotonNetwork.inRoom);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_SendChatMessage()
    {
        if (string.IsNullOrEmpty(input_ChatMessage.text))
        {
            return;
        }

        string inputtxt = input_ChatMessage.text;
        // The filtered text, not the raw input, is sent. Empty input returns earlier, before any
        // filtering.
        inputtxt = SentiWordsSingleton.s_CheckSentiWord(inputtxt);

        manager.SendChatMessage(inputtxt);
        input_ChatMessage.text = string.Empty;
    }
    public void OnGetChatMessage(string senderuun, string msg)
    {
        if (SocialSingleton._roomChatMessage == null)
        {
            SocialSingleton._roomChatMessage = new List<RoomChatMessageBase>();
        }

        RoomChatMessageBase tMessage = new RoomChatMessageBase();
        tMessage.sender = senderuun;
        tMessage.message = msg;
        // The send time is local: it comes from GameTimeSingleton at arrival, formatted with the
        // long time pattern.
        tMessage.sendtime = string.Format("{0:T}", GameTimeSingleton.now());

        SocialSingleton._roomChatMessage.Add(tMessage);

        // Trimming happens after the add, so at most nine messages remain. The tenth arrival
        // brings the count to 10, the oldest is dropped, and 9 are left.
        if (SocialSingleton._roomChatMessage.Count >= 10)
        {
            SocialSingleton._roomChatMessage.Remove(SocialSingleton._roomChatMessage[0]);
        }

        RefreshChatMessagePanel();
    }
    void RefreshChatMessagePanel()
    {
        if (m_roomchatmessage != null)
        {
            for (int li = 0; li < m_roomchatmessage.Count; li++)
            {
                if (m_roomchatmessage[li] != null)
                {
                    Destroy(m_roomchatmessage[li].gameObject);
                }
            }
        }
        else
        {
            m_roomchatmessage = new List<UIItem_RoomChatMessage>();
        }
        for (int i = 0; i < SocialSingleton._roomChatMessage.Count; i++)
        {
            // chatitemcopy is a template row. Each clone goes under the same parent at unit scale
            // and is activated so the layout shows it.
            GameObject tChatItem = (GameObject)Instantiate(chatitemcopy, chatitemcopy.transform.position, chatitemcopy.transform.rotation);
            tChatItem.transform.SetParent(chatitemcopy.transform.parent);
            tChatItem.transform.localScale = Vector3.one;
            tChatItem.gameObject.SetActive(true);
            tChatItem.GetComponent<UIItem_RoomChatMessage>().SetData(SocialSingleton._roomChatMessage[i]);
            m_roomchatmessage.Add(tChatItem.GetComponent<UIItem_RoomChatMessage>());
        }
    }
}
