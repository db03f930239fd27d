/*
 * Shows a message by setting or appending text, and can close its own Popup after a delay. Calling
 * Initial again with a delay restarts the timer, so a stream of messages keeps the panel open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Beebyte.Obfuscator;

public class UIPanel_Message : MonoBehaviour
{
    public Text txt_Mssg;
    bool b_inDestoryTime = false;

    public void Initial(string txt, float destorytime, bool add)
    {
        if (add)
        {
            txt_Mssg.text = txt_Mssg.text + "\n" + txt;
        }
        else
        {
            txt_Mssg.text = txt;
        }

        if (destorytime != 0)
        {
            if (b_inDestoryTime)
            {
                // Stopping by name works because the coroutine is started by name, so only the
                // older pending close is cancelled.
                StopCoroutine("destorySelf");
            }
            b_inDestoryTime = true;
            StartCoroutine("destorySelf", destorytime);
        }
    }

    IEnumerator destorySelf(float destorytime)
    {
        yield return new WaitForSeconds(destorytime);
        GetComponent<Popup>().Close();
        b_inDestoryTime = false;
    }
}
