/*
 * Fills the title and content from the shared public message entry whose id equals the given
 * string. If several entries match, the last one wins; with no match, or with a null or empty
 * list, the texts stay as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_PublicNormalMessage : MonoBehaviour
{
    public Text txt_title;
    public Text txt_content;

    public void Initial_withUid(string uid)
    {
        if (SystemMessageSingleton.publicNormalMsgList != null && SystemMessageSingleton.publicNormalMsgList.msgList != null && SystemMessageSingleton.publicNormalMsgList.msgList.Count > 0)
        {
            for (int i = 0; i < SystemMessageSingleton.publicNormalMsgList.msgList.Count; i++)
            {
                if (SystemMessageSingleton.publicNormalMsgList.msgList[i].id == uid)
                {
                    txt_title.text = SystemMessageSingleton.publicNormalMsgList.msgList[i].title;
                    txt_content.text = SystemMessageSingleton.publicNormalMsgList.msgList[i].content;

                }
            }
        }
    }
}
