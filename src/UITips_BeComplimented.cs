/*
 * Shows the nickname of a player who complimented the user and offers to open an add-friend
 * confirmation for that player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UITips_BeComplimented : MonoBehaviour {
    public Popup m_pop;//按键自己的
    public Text txt_PlayerNickname;
    public GameObject panel_ConfirmAddFriend;

    long complimentuid;
    string complimentnickname;
    public void Initial(long complimentuid,string complimentnickname)
    {
        txt_PlayerNickname.text = complimentnickname;
        this.complimentuid = complimentuid;
        this.complimentnickname = complimentnickname;

    }


    [SkipRename]
    public void BttnClick_Close()
    {
        m_pop.Close();
    }

    [SkipRename]
    public void BttnClick_AddFriend()
    {

       UIMethods.OpenPopUp(panel_ConfirmAddFriend, transform.parent).GetComponent<UITips_ConfimAddFriend>().Initial(complimentuid, complimentnickname);
       // The confirmation opens under this popup's parent, so it stays on screen when this popup
       // closes one second later.
       StartCoroutine(waitToClose());
    }

    IEnumerator waitToClose()
    {
        yield return new WaitForSeconds(1);
        m_pop.Close();
    }
}
