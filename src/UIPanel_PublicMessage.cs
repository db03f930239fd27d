/*
 * Shows the public email message's title and content at start, and fills up to two contact lines
 * from its extra field.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;
public class UIPanel_PublicMessage : MonoBehaviour {

    public GameObject panel_Chinese;
    public Text txt_Title;
    public Text txt_Content;
    public Text txt_QQ1;
    public Text txt_QQ2;
    public GameObject QQ1;
    public GameObject QQ2;
    

    private void Start()
    {
        if (SystemMessageSingleton.publicEmailMsg != null)
        {
            Initial(SystemMessageSingleton.publicEmailMsg.msgContent);
        }
    }

    void Initial(MessageContentBase content)
    {
        txt_Title.text = content.title;
        txt_Content.text = content.content;
        // For extra such as a,b the first two parts fill QQ1 and QQ2; without a comma only QQ1 is
        // shown and QQ2 hidden; an empty extra leaves both as they were.
        if (!string.IsNullOrEmpty(content.extra) && content.extra.Contains(","))
        {
            string[] qqs = PublicFunctions.SplitString(content.extra, ",");
            txt_QQ1.text = qqs[0];
            QQ1.SetActive(true);
            txt_QQ2.text = qqs[1];
            QQ2.SetActive(true);
        }
        else if (!string.IsNullOrEmpty(content.extra))
        {
            txt_QQ1.text = content.extra;
            QQ1.SetActive(true);
            QQ2.SetActive(false);
        }
    }
}
