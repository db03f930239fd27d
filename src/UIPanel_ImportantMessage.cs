/*
 * Fills the title and content texts once at start: from the important message when
 * GamePlaySingleton.loadDataWithOld is set, leaving the texts unchanged if that message is null,
 * and otherwise from the first entry of the normal message list.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using UnityEngine.UI;
public class UIPanel_ImportantMessage : MonoBehaviour {

    public Text txt_Title;
    public Text txt_Content;
    private void Start()
    {
        if(GamePlaySingleton.loadDataWithOld)
        {
            if(SystemMessageSingleton.publicImportantMsg!=null)
            {
                txt_Title.text = SystemMessageSingleton.publicImportantMsg.msgContent.title;
                txt_Content.text = SystemMessageSingleton.publicImportantMsg.msgContent.content;
            }
        }
        else
        {
            txt_Title.text = SystemMessageSingleton.publicNormalMsgList.msgList[0].title;
            txt_Content.text = SystemMessageSingleton.publicNormalMsgList.msgList[0].content;
        }
        
    }

    
}
