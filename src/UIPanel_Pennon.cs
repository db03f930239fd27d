/*
 * Each frame, copies the state of the flag-mode game master's capture flags onto HUD flag icons. A
 * fill overlay shows capture progress in the colour of whichever side is standing on the flag. The
 * icon colour and a tweener animation show which side owns the flag. Ownership values are read
 * from the master client's team's point of view, so the panel swaps friend and enemy for players
 * on the other team. When a UICanvas_JFB exists, owned flags also refresh its star display.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CydaLin;
using Random = UnityEngine.Random;
using MadLevelManager;

/// <summary>
/// One HUD entry per flag, matched by index to the game master's per-flag arrays.
/// </summary>
[System.Serializable]
public class UIPennonFlag
{
    public Image img_Flag;
    /// <summary>
    /// Overlay whose fillAmount shows capture progress; it is hidden once the flag has an owner and
    /// shown again while the flag is neutral.
    /// </summary>
    public Image img_Flag_B;
    /// <summary>
    /// Enabled only while the flag belongs to the local player's side.
    /// </summary>
    public Tweener img_Flag_Anim;
}

public class UIPanel_Pennon : MonoBehaviour
{
    GameMaster_FlagBase gamemaster;

    UICanvas_JFB UICanvas_JFB;

    public UIPennonFlag[] flagUI = new UIPennonFlag[3];

    void Start()
    {
        gamemaster = (GameMaster_FlagBase)FindObjectOfType(typeof(GameMaster_FlagBase));

        // The canvas is optional; Update checks it before every star refresh.
        if (FindObjectOfType(typeof(UICanvas_JFB)))
        {
            UICanvas_JFB = (UICanvas_JFB)FindObjectOfType(typeof(UICanvas_JFB));

            UICanvas_JFB.InitialTeams();
        }


        // Starts every flag neutral: white icons, empty progress and no animation.
        foreach (var itemFlagUI in flagUI)
        {
            itemFlagUI.img_Flag.color = Color.white;
            itemFlagUI.img_Flag_B.color = Color.white;
            itemFlagUI.img_Flag_B.fillAmount = 0f;
            itemFlagUI.img_Flag_Anim.enabled = false;
        }
    }

    void Update()
    {
        for (var i = 0; i < flagUI.Length; ++i)
        {
            // Progress is timer / ObmaxTimeOnStand, e.g. 1.5 / 3 = 0.5 fill. The enemy timer is
            // checked first, so it wins when both timers are positive. When both are zero, the
            // overlay keeps its last colour and fill.
            if (gamemaster.ObenmyOnTimer[i] > 0f)                //在被敌军踩踏
            {
                flagUI[i].img_Flag_B.color = gamemaster.flagColor_enemy;
                flagUI[i].img_Flag_B.fillAmount = (float)gamemaster.ObenmyOnTimer[i] / gamemaster.ObmaxTimeOnStand;
            }
            else if (gamemaster.ObfriendOnTimer[i] > 0f)    //在被己方踩踏
            {
                flagUI[i].img_Flag_B.color = gamemaster.flagColor_friend;
                flagUI[i].img_Flag_B.fillAmount = (float)gamemaster.ObfriendOnTimer[i] / gamemaster.ObmaxTimeOnStand;
            }



            // The code treats ObflagBlongFriend 1 as held by the master client's team and -1 as
            // held by the other team. Players on the master client's team see 1 in the friend
            // colour, and the mapping is mirrored for everyone else.
            if (PUNSingleton.OblocalPlayerTeamIndex == PUNSingleton.ObMasterClientTeamIndex)
            {
                //本地玩家是旗帜单位（不能是进攻方，不能是防守方。进攻防守可以互换位置）
                //就是主机(房主)默认为旗帜单位
                //这些是同一方队伍才需要处理的
                if (gamemaster.ObflagBlongFriend[i] == 1)
                {
                    flagUI[i].img_Flag.color = gamemaster.flagColor_friend;
                    flagUI[i].img_Flag_B.enabled = false;
                    flagUI[i].img_Flag_Anim.enabled = true;
                    if (UICanvas_JFB)
                    {
                        UICanvas_JFB.RefreshFriendAndEnemy_Stars_(i, true);
                    }
                }
                else if (gamemaster.ObflagBlongFriend[i] == -1)
                {
                    flagUI[i].img_Flag.color = gamemaster.flagColor_enemy;
                    flagUI[i].img_Flag_B.enabled = false;
                    flagUI[i].img_Flag_Anim.enabled = false;
                    if (UICanvas_JFB)
                    {
                        UICanvas_JFB.RefreshFriendAndEnemy_Stars_(i, false);
                    }
                }
                else if (gamemaster.ObflagBlongFriend[i] == 0)
                {
                    // 0 means nobody owns the flag, so the icon goes white and the progress
                    // overlay comes back.
                    flagUI[i].img_Flag.color = Color.white;
                    flagUI[i].img_Flag_B.enabled = true;
                    flagUI[i].img_Flag_Anim.enabled = false;
                }
            }
            else
            {
                //本地玩家不是旗帜单位
                if (gamemaster.ObflagBlongFriend[i] == 1)
                {
                    flagUI[i].img_Flag.color = gamemaster.flagColor_enemy;
                    flagUI[i].img_Flag_B.enabled = false;
                    flagUI[i].img_Flag_Anim.enabled = false;
                    if (UICanvas_JFB)
                    {
                        UICanvas_JFB.RefreshFriendAndEnemy_Stars_(i, false);
                    }
                }
                else if (gamemaster.ObflagBlongFriend[i] == -1)
                {
                    flagUI[i].img_Flag.color = gamemaster.flagColor_friend;
                    flagUI[i].img_Flag_B.enabled = false;
                    flagUI[i].img_Flag_Anim.enabled = true;
                    if (UICanvas_JFB)
                    {
                        UICanvas_JFB.RefreshFriendAndEnemy_Stars_(i, true);
                    }
                }
                else if (gamemaster.ObflagBlongFriend[i] == 0)
                {
                    flagUI[i].img_Flag.color = Color.white;
                    flagUI[i].img_Flag_B.enabled = true;
                    flagUI[i].img_Flag_Anim.enabled = false;
                }
            }
        }
    }
}
