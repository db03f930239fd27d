/*
 * Drives the HUD's full-screen feedback effects and match tips. Each ShowHideVFX_ method toggles
 * its object and, for a positive time, stores an absolute expiry of Time.time plus that time.
 * Update hides the effect once that expiry passes, and 0 means there is no pending expiry. While
 * the game status is None or Finished, every frame resets the dead, dizzy, low-HP and
 * special-bullet effects as well as the warning and match-point tips.
 */
using UnityEngine;
using UnityEngine.UI;
using CydaLin;

public class UIPanel_VFX : MonoBehaviour
{
    public GameObject m_IamMasterClient;

    /// <summary>
    /// //死亡效果
    /// </summary>
    [SerializeField][Header("-------------------- 死亡效果")]
    public GameObject VFX_Dead;
    public Text txt_ReviveCountDown;

    /// <summary>
    /// 受到眩晕效果
    /// </summary>
    [SerializeField][Header("-------------------- 眩晕特效")]
    public GameObject VFX_Dizzy;

    /// <summary>
    /// 受到杀伤效果
    /// </summary>
    [SerializeField][Header("-------------------- 被打倒掉血")]
    public GameObject VFX_GetHit;

    /// <summary>
    /// 血量低的效果
    /// </summary>
    [SerializeField][Header("-------------------- 血量低特效")]
    public GameObject VFX_LowHP;

    /// <summary>
    /// 特殊效果
    /// </summary>
    [SerializeField][Header("-------------------- 特殊子弹攻击时特效")]
    public GameObject VFX_SpecialBullet;

    /// <summary>
    /// 警告不能开火的效果
    /// </summary>
    public GameObject VFX_CanNotFire;

    /// <summary>
    /// 赛点敌方效果
    /// </summary>
    [SerializeField][Header("-------------------- 敌方赛点")]
    public GameObject Tip_MatchPoint_Enemy;

    /// <summary>
    /// 赛点我方效果
    /// </summary>
    [SerializeField][Header("-------------------- 我方赛点")]
    public GameObject Tip_MatchPoint_Friend;

    /// <summary>
    /// 子弹用尽的特效
    /// </summary>
    [SerializeField][Header("-------------------- 没子弹了")]
    public Tweener Tip_Reloading;


    float timerDead;
    float timerDizzy;
    float timerLowHP;
    float timerGetHit;
    float timerSpBullet;

    void Start()
    {
        ResetAll();
    }

    public void ResetAll()
    {
        // Passing false with time 0 hides each effect and clears its deadline.
        ShowHideVFX_Dead(false,0);
        ShowHideVFX_Dizzy(false,0);
        ShowHideVFX_LowHP(false,0);
        ShowHideVFX_SpecialBullet(false,0);

        VFX_CanNotFire.SetActive(false);
        Tip_MatchPoint_Enemy.SetActive(false);
        Tip_MatchPoint_Friend.SetActive(false);
    }

    void Update()
    {
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished || PUNSingleton.multipleGameStatus == FightingGameStatus.None)
        {
            ResetAll();
            return;
        }

        if (m_IamMasterClient)
        {
            // Shown only while connected and acting as the Photon master client.
            m_IamMasterClient.SetActive(GamePlaySingleton.b_ConnectNetwork && PhotonNetwork.isMasterClient);
        }

        // The timerDead != 0 test keeps an untimed effect from being hidden at once, since
        // Time.time is never below 0.
        if (Time.time >= timerDead && timerDead != 0)
        {
            ShowHideVFX_Dead(false);
            timerDead = 0;
        }
        else if (timerDead > Time.time)
        {
            // Rounds the remaining time up: 12.0 - 9.3 = 2.7 truncates to 2, plus 1 shows 3, so
            // the last second reads 1 and never 0.
            txt_ReviveCountDown.text = ((int)(timerDead-Time.time)+1).ToString ();
        }

        if (Time.time >= timerDizzy && timerDizzy != 0)
        {
            ShowHideVFX_Dizzy(false);
            timerDizzy = 0;
        }

        if (Time.time >= timerLowHP && timerLowHP != 0)
        {
            ShowHideVFX_LowHP(false);
            timerLowHP = 0;
        }
        
        if (Time.time >= timerSpBullet && timerSpBullet != 0)
        {
            ShowHideVFX_SpecialBullet(false);
            timerSpBullet = 0;
        }

        if (Time.time >= timerGetHit && timerGetHit != 0)
        {
            ShowHideVFX_GetHit(false);
            timerGetHit = 0;
        }
    }

    /// <summary>
    /// Calling with show true and time 0 keeps any earlier deadline. Hiding always clears the
    /// deadline, even when a time is passed, because the !show check runs last.
    /// </summary>
    public void ShowHideVFX_Dizzy(bool show, float time = 0)
    {
        if (VFX_Dizzy)
        {
            VFX_Dizzy.SetActive(show);
        }

        if (time > 0)
        {
            timerDizzy = time + Time.time;
        }
        if (!show)
        {
            timerDizzy = 0;
        }
    }

    /// <summary>
    /// Uses the same deadline logic as the dizzy effect; this deadline also feeds the revive
    /// countdown text in Update.
    /// </summary>
    public void ShowHideVFX_Dead(bool show, float time = 0)
    {
        if (VFX_Dead)
        {
            VFX_Dead.SetActive(show);
        }

        if (time > 0)
        {
            timerDead = time + Time.time;
        }
        if (!show)
        {
            timerDead = 0;
        }
    }

    public void ShowHideVFX_LowHP(bool show, float time = 0)
    {
        if (VFX_LowHP)
        {
            VFX_LowHP.SetActive(show);
        }

        if (time > 0)
        {
            timerLowHP = time + Time.time;
        }
        if (!show)
        {
            timerLowHP = 0;
        }
    }

    public void ShowHideVFX_SpecialBullet(bool show, float time = 0)
    {
        if (VFX_SpecialBullet)
        {
            VFX_SpecialBullet.SetActive(show);
        }

        if (time > 0)
        {
            timerSpBullet = time + Time.time;
        }
        if (!show)
        {
            timerSpBullet = 0;
        }
    }

    /// <summary>
    /// Any positive time gives a fixed half-second deadline; the passed value only decides whether
    /// a deadline is set.
    /// </summary>
    public void ShowHideVFX_GetHit(bool show, float time = 0)
    {
        if (VFX_GetHit)
        {
            VFX_GetHit.SetActive(show);
        }

        //看起来抖一下就行了 不会做延时
        if (time > 0)
        {
            timerGetHit = 0.5f + Time.time;
        }
        if (!show)
        {
            timerGetHit = 0;
        }
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes, so it can be called every frame.
    /// </summary>
    public void ShowHideVFX_WarningCanNOTFire(bool show)
    {
        if (VFX_CanNotFire && VFX_CanNotFire.activeSelf != show)
        {
            VFX_CanNotFire.SetActive(show);
        }
        
    }

    /// <summary>
    /// Match-point tips have no timer, so they stay up until ResetAll hides them.
    /// </summary>
    public void Show_MatchPoint_Enemy()
    {
        Tip_MatchPoint_Enemy.SetActive(true);
    }

    public void Show_MatchPoint_Friend()
    {
        Tip_MatchPoint_Friend.SetActive(true);
    }

    public void ShowReloading(bool show)
    {
        
    }


}
