/*
 * Popup for a battle invitation from another player. In ask mode, Initial reads the room name and
 * its age from the message and closes at once if the room is too old. Agree closes every popup and
 * opens the lobby for that room, while Reject tells the owner only for recent invitations.
 * b_answered lets only the first Agree or Reject act.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPop_JoinBattleMsg : MonoBehaviour
{
    public Popup m_pop;
    public GameObject panel_CreateRoom;
    public Text txt_hisUid;
    public Text txt_roomCreateTime;

    public GameObject panel_ask;
    public GameObject panel_info;

    private FriendRequestMsgBase m_msg;
    private ServerMessageManager owner;
    private bool b_answered = false;
    int deltaSecond = 0;
    private string tmpRoomName;

    public void Initial(FriendRequestMsgBase msg, bool ask, ServerMessageManager ownermanager)
    {
        owner = ownermanager;
        m_msg = msg;
        txt_hisUid.text = msg.askuun;

        deltaSecond = 0;

        if (ask)
        {
            //requeststatus is roomname
            try
            {
                // requeststatus is expected as roomname#time: "Room1#<time>" yields room "Room1",
                // and deltaSecond becomes the whole seconds since that time. A missing '#' or an
                // unparsable time throws, and the catch then uses the whole string as the room
                // name and hides the time label.
                string[] basestring = m_msg.requeststatus.Split("#".ToCharArray());
                tmpRoomName = basestring[0];
                System.DateTime roomCreateTime = System.DateTime.Parse(basestring[1]);
                deltaSecond = (int)GameTimeSingleton.now().Subtract(roomCreateTime).TotalSeconds;
                // At 900000 seconds or more, the popup closes without being shown.
                if (deltaSecond >= 900000)
                {
                    BttnClick_Close();
                    return;
                }

                string timedelta = PublicFunctions.Convert_Second_To_Minute(deltaSecond, false);
                if (txt_roomCreateTime)
                {
                    txt_roomCreateTime.text = timedelta;
                }
            }
            catch
            {
                tmpRoomName = m_msg.requeststatus;
                if (txt_roomCreateTime)
                {
                    txt_roomCreateTime.gameObject.SetActive(false);
                }
            }

            panel_ask.SetActive(true);
            panel_info.SetActive(false);
        }
        else
        {
            panel_info.SetActive(true);
            panel_ask.SetActive(false);
        }

    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Agree()
    {
        if (b_answered)
        {
            return;
        }
        b_answered = true;

        // Any open lobby is closed first, and the room name is set before the new lobby popup is
        // opened.
        if (FindObjectOfType(typeof(UIPanel_Lobby)))
        {
            UIPanel_Lobby ulobby = FindObjectOfType(typeof(UIPanel_Lobby)) as UIPanel_Lobby;
            ulobby.GetComponent<Popup>().Close();
        }
        PUNSingleton.customRoomName = tmpRoomName;
        UIMethods.CloseAllPopup();
        UIMethods.OpenPopUp(panel_CreateRoom, null, true).GetComponent<UIPanel_Lobby>().Initial_Main(false, false);

        m_pop.Close();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Reject()
    {
        if (b_answered)
        {
            return;
        }

        b_answered = true;


        // The reject is sent only when deltaSecond is under 240: at 100 seconds it is sent, at 300
        // the popup just closes. deltaSecond stays 0 in info mode or after a parse failure, so
        // those cases send it.
        if (deltaSecond < 240)
        {
            this.owner.Answer_RejectBattle(this.m_msg.askuid, this.m_msg.askdeviceid);
        }
        m_pop.Close();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_Close()
    {
        m_pop.Close();
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void BttnClick_OK()
    {

        m_pop.Close();
    }
}
