/*
 * Runs the two-team score bar. InitialTeams decides which side belongs to the local team by
 * comparing the local team index with the master client's: the local team is coloured blue and the
 * other team red. It then resets both kill counts and all stars. The kill refresh methods update
 * the text and, in RENBEVIA and LANDLORD modes, light stars as kills pass thresholds that depend
 * on team size. The star methods either redraw a whole row from a count or set a single star.
 * InitialTeams must run before any refresh, since friend and enemy are assigned only there.
 */
using Beebyte.Obfuscator;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICanvas_JFB : MonoBehaviour
{
    public JFBTeamBase JFB_TeamLeft;
    public JFBTeamBase JFB_TeamRight;

    /// <summary>
    /// These point at the left or right panel, and both are null until InitialTeams runs.
    /// </summary>
    JFBTeamBase friend;
    JFBTeamBase enemy;
    public void InitialTeams()
    {
        // When the local team matches the master client's team, the local team sits on the left;
        // otherwise it sits on the right.
        if (PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex)
        {
            JFB_TeamLeft.img_TeamColor.color = Color.blue;
            JFB_TeamRight.img_TeamColor.color = Color.red;

            friend = JFB_TeamLeft;
            enemy = JFB_TeamRight;
        }
        else
        {
            JFB_TeamLeft.img_TeamColor.color = Color.red;
            JFB_TeamRight.img_TeamColor.color = Color.blue;

            enemy = JFB_TeamLeft;
            friend = JFB_TeamRight;
        }

        friend.txt_Kills.text = "0";
        enemy.txt_Kills.text = "0";
        // All stars on both sides start gray.
        for (var i = 0; i < friend.img_Star.Length; i++)
            friend.img_Star[i].color = Color.gray;
        for (var i = 0; i < enemy.img_Star.Length; i++)
            enemy.img_Star[i].color = Color.gray;

        // The star panel is shown only in RENBEVIA and LANDLORD modes.
        var b = PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.RENBEVIA || PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.LANDLORD;
        friend.panelRenbevia.SetActive(b);
        enemy.panelRenbevia.SetActive(b);
    }

    public void RefreshFriend_Kills(int kills)
    {
        friend.txt_Kills.text = kills.ToString();
        // In other modes only the kill text changes.
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.RENBEVIA || PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.LANDLORD)
        {
            if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1V1)
            {
                // Each threshold is checked on its own and stars are only turned on, so with
                // thresholds 3, 6 and 9 a count of 7 lights stars 0 and 1. A later lower count
                // does not turn them off. Team sizes other than _1V1 and _2V2 light no stars.
                if (kills >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar)
                    RefreshFriend_Stars_(0);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_2ndStar)
                    RefreshFriend_Stars_(1);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_3rdStar)
                    RefreshFriend_Stars_(2);
            }
            else if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2)
            {
                if (kills >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar)
                    RefreshFriend_Stars_(0);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_2ndStar)
                    RefreshFriend_Stars_(1);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_3rdStar)
                    RefreshFriend_Stars_(2);
            }
        }
    }
    public void RefreshEnemy_Kills(int kills)
    {
        enemy.txt_Kills.text = kills.ToString();
        // The same threshold logic as RefreshFriend_Kills, applied to the enemy side.
        if (PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.RENBEVIA || PUNSingleton.selectedGamePlay.gameplayType == GamePlayType.LANDLORD)
        {
            if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._1V1)
            {
                if (kills >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_1stStar)
                    RefreshEnemy_Stars_(0);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_2ndStar)
                    RefreshEnemy_Stars_(1);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_1v1.MOH_killNum_3rdStar)
                    RefreshEnemy_Stars_(2);
            }
            else if (PUNSingleton.selectedGamePlay.multiPlayerType == MultiplePlayerType._2V2)
            {
                if (kills >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_1stStar)
                    RefreshEnemy_Stars_(0);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_2ndStar)
                    RefreshEnemy_Stars_(1);
                if (kills >= PUNSingleton.RENBEVIA_howtowin_2v2.MOH_killNum_3rdStar)
                    RefreshEnemy_Stars_(2);
            }
        }
    }

    /// <summary>
    /// The whole row is redrawn: stars below lightupnum turn white and the rest gray, so 2 out of 3
    /// gives white, white, gray. A count of 0 turns all stars gray, and a count at or above the
    /// length turns them all white.
    /// </summary>
    public void RefreshFriend_Stars(int lightupnum)
    {
        for (var i = 0; i < friend.img_Star.Length; i++)
        {
            friend.img_Star[i].color = Color.gray;
            if (i < lightupnum)
                friend.img_Star[i].color = Color.white;
        }
            
    }

    public void RefreshEnemy_Stars(int lightupnum)
    {
        for (var i = 0; i < enemy.img_Star.Length; i++)
        {
            enemy.img_Star[i].color = Color.gray;
            if (i < lightupnum)
                enemy.img_Star[i].color = Color.white;
        }
    }
    /// <summary>
    /// Lights one star by index without touching the others; the index must be within img_Star.
    /// </summary>
    public void RefreshFriend_Stars_(int lightupnum)
    {
        friend.img_Star[lightupnum].color = Color.white;
    }
    public void RefreshEnemy_Stars_(int lightupnum)
    {
        enemy.img_Star[lightupnum].color = Color.white;
    }

    /// <summary>
    /// Sets the same star on both sides to opposite states: friendOn makes the friend's star white
    /// and the enemy's gray, and false does the reverse.
    /// </summary>
    public void RefreshFriendAndEnemy_Stars_(int lightupnum, bool friendOn)
    {
        if (friendOn)
        {
            friend.img_Star[lightupnum].color = Color.white;
            enemy.img_Star[lightupnum].color = Color.gray;
        }
        else
        {
            friend.img_Star[lightupnum].color = Color.gray;
            enemy.img_Star[lightupnum].color = Color.white;
        }
    }
}

/// <summary>
/// Serializable so each side's panel, kill text, colour image and stars can be assigned per team.
/// </summary>
[System.Serializable]
public class JFBTeamBase
{
    public GameObject panelRenbevia;
    public Text txt_Kills;
    public Image img_TeamColor;
    public Image[] img_Star;
}
