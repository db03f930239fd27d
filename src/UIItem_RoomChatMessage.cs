/*
 * Fills a room chat row with the sender and send time in parentheses, plus the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItem_RoomChatMessage : MonoBehaviour
{
    public Text txt_uun;//使用者名稱
    public Text txt_message;

    public void SetData(RoomChatMessageBase msg)
    {
        txt_uun.text = msg.sender + "(" + msg.sendtime + ")";
        txt_message.text = msg.message;
    }
}
