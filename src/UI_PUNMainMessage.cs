/*
 * Opens in-match message pop-ups: pre-start countdown, time notices, overtime, time up, kill
 * streaks, first blood, ended streaks, flag countdown, and the death, revenge and suicide panels.
 * Each configurable pop-up is a KillsPopBase whose killNum is the trigger value, either a kill
 * count or seconds, and whose poped flag stops the timed and one-off pop-ups from opening twice.
 * Update polls match time from PUNSingleton every frame. Kill, death and flag events come from
 * outside callers, and the kill and death checks rely on the GamePlayManager that Start finds.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class UI_PUNMainMessage : MonoBehaviour
{
    /// <summary>
    /// Here killNum is the number of seconds before the start below which an entry opens.
    /// </summary>
    [SerializeField, Header("------ 倒计时时间提示----- ")]
    public KillsPopBase[] preStartCountDown;


    //时间耗尽。加时赛
    [SerializeField, Header("------ 加时赛时间提示 ----- ")]
    public KillsPopBase overTimePops;
    [SerializeField, Header("------ 游戏时间到结束提示 ----- ")]
    public KillsPopBase timeUpPops;


    /// <summary>
    /// Here killNum is the whole number of seconds left in the match at which an entry opens.
    /// </summary>
    [SerializeField, Header("------ 游戏中是根据时间提示 ----- ")]
    public KillsPopBase[] TimePops;
    //N杀弹窗
    [SerializeField, Header("------ 联网模式中，N杀提示 ----- ")]
    public KillsPopBase[] killPops;

    //一血
    [SerializeField, Header("------ 联网模式中，一血提示 ----- ")]
    public KillsPopBase killPops_FirstBlood;

    //终结提示
    [SerializeField, Header("------ 联网模式中，终结提示 ----- ")]
    public GameObject killPops_FinishContinueKills;

    [SerializeField, Header("------ 生涯中，杀死NPC提示 ----- ")]
    public KillsPopBase CareerkillPops;

    /// <summary>
    /// Here killNum is the timer value that ShowPennonCountDown must receive for an entry to open.
    /// </summary>
    [SerializeField, Header("------ 联网模式中，枪旗结束倒计时 ----- ")]
    public KillsPopBase[] PennonCountDown;

    [SerializeField, Header("------ 玩家多次点击换枪按钮时，出现的提示“不需要多次点击即可开枪” ----- ")]
    public KillsPopBase weaponFireTips;

    [SerializeField, Header("------ 玩家被击杀，信息显示 ----- ")]
    public GameObject PlayerKilledInfo;

    [SerializeField, Header("------ 玩家复仇信息显示 ----- ")]
    public GameObject PlayerRevengeInfo;

    [SerializeField, Header("------ 玩家自杀显示 ----- ")]
    public GameObject PlayerSelfKillInfo;

    private GamePlayManager gameplaymanager;

    // Use this for initialization
    void Start()
    {
        // Found once and reused by the death, first blood and pre-start checks for the player
        // list, game manager and start time.
        gameplaymanager = (GamePlayManager)GameObject.FindObjectOfType(typeof(GamePlayManager));
    }

    /// <summary>
    /// 检查玩家是否死亡，并打开对应界面
    /// </summary>
    /// <param name="killername"></param>
    /// <param name="killerheroid"></param>
    /// <param name="killerwpid"></param>
    public void CheckPlayerKilledStatus(string killername, int killerheroid, int killerwpid)
    {
        // The panel is opened before the killer lookup. When the hero id maps to -1 the panel
        // stays open without Initial being called.
        UIPanel_SelfKilledInfo obj = UIMethods.OpenPopUp(PlayerKilledInfo, this.transform, false).GetComponent<UIPanel_SelfKilledInfo>();

        int lastindex = gameplaymanager.gamemanager.CharacterIndex_To_ListIndex(killerheroid);
        if(lastindex != -1)
        {
            // 输入：角色头像，击杀方名字
            Sprite temphead = gameplaymanager.gamemanager.characters[lastindex]._characterBase.Avatar;
            // Stays empty when the weapon id maps to no weapon list entry, so the panel then gets
            // an empty weapon text.
            string tempText = string.Empty;

            //判断武器
            if(killerwpid == (int)SpecialKilledWay.SKILL)
            {
                //技能击败了你..
                tempText = "技能";
            }
            else if (killerwpid == (int)SpecialKilledWay.BARREL)
            {
                tempText = "油桶";
            }
            else
            {
                // Any id other than the skill and barrel codes is treated as a weapon id. It is
                // mapped to a list position and its FormalName is localized from the WeaponIntro
                // file.
                int last_wpindex = gameplaymanager.gamemanager.WeaponIndex_To_ListIndex(killerwpid);
                if (last_wpindex != -1)
                {
                    tempText = StrUtil.GetText(FileType.WeaponIntro, gameplaymanager.gamemanager.weapons[last_wpindex]._weaponBase.FormalName);
                }
            }

            // 输入：角色头像，击杀方名字
            obj.Initial(killername, temphead, tempText);
        }
        
    }

    /// <summary>
    /// 检查玩家复仇状态
    /// </summary>
    /// <param name="deathname"></param>
    public void CheckPlayerRevengeStatus(string deathname)
    {
        UIPanel_RevengeState obj = UIMethods.OpenPopUp(PlayerRevengeInfo, this.transform, false).GetComponent<UIPanel_RevengeState>();
        obj.Initial(deathname);
    }

    public void CheckPlayerSelfKill()
    {
        UIMethods.OpenPopUp(PlayerSelfKillInfo, this.transform, false);
    }

    /// <summary>
    /// 检查是否应该弹出击杀提示
    /// </summary>
    /// <param name="killnum"></param>
    public void CheckShowKillsPopup(int killnum)
    {
        // Online, the first entry whose killNum equals killnum and which has a prefab is opened.
        // Example: with entries 2, 3 and 4, killnum 3 opens entry 3. poped is set but never
        // checked here, so the same count can pop again. Offline, every call opens the NPC kill
        // pop-up whatever killnum is.
        if (GamePlaySingleton.b_ConnectNetwork)
        {
            foreach (KillsPopBase killPop in killPops)
            {
                if (killPop.killNum == killnum && killPop.popPrefab != null)
                {
                    killPop.poped = true;
                    UIMethods.OpenPopUp(killPop.popPrefab, this.transform, false);
                    break;
                }
            }
        }
        else
        {
            if (CareerkillPops.popPrefab != null)
            {
                UIMethods.OpenPopUp(CareerkillPops.popPrefab, this.transform, false);
            }
        }
    }

    /// <summary>
    /// 检查一血，终结信息的弹出
    /// </summary>
    /// <param name="deathname"></param>
    /// <param name="killername"></param>
    /// <param name="deathcontinuekills"></param>
    public void CheckShowKillsGloble(string deathname, string killername, int deathcontinuekills)
    {
        // A streak ends only when the victim had 3 or more kills in a row. The panel receives the
        // count minus 3, so 5 kills passes 2.
        if(deathcontinuekills >= 3)
        {
            UIPanel_FinishContinueKills obj = UIMethods.OpenPopUp(killPops_FinishContinueKills, this.transform, false).GetComponent<UIPanel_FinishContinueKills>();
            obj.Initial(killername, deathname, deathcontinuekills - 3);
        }

        //弹第一滴血的动画
        if(!killPops_FirstBlood.poped)
        {
            //计算总死亡次数
            int totaldeathtimes = 0;

            //击杀者是否为玩家本人
            bool isself = false;

            // One pass sums deaths over all players and flags whether the killer's entry has the
            // local player's root tag. mainplayerroot is used when present, otherwise
            // m_baseRootManager.
            for (int i = 0; i < gameplaymanager.allPlayerStatusList.Length; i++)
            {
                if (killername == gameplaymanager.allPlayerStatusList[i].m_PlayerName)
                {
                    //if the name is main playername
                    if(GamePlaySingleton.mainplayerroot)
                    {
                        isself = gameplaymanager.allPlayerStatusList[i].m_rootTag == GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.m_rootTag;
                    }
                    else if(GamePlaySingleton.m_baseRootManager)
                    {
                        isself = gameplaymanager.allPlayerStatusList[i].m_rootTag == GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.m_rootTag;
                    }
                }
                totaldeathtimes += gameplaymanager.allPlayerStatusList[i].Obm_Deaths;
            }

            // First blood needs the summed deaths to be exactly 1. Example: one player with 1
            // death and all others with 0 gives a total of 1.
            if (totaldeathtimes == 1)
            {
                // poped is set before the victim check, so first blood is spent even when the
                // local player was the victim and no pop-up appears.
                killPops_FirstBlood.poped = true;
                // No pop-up when the victim is the local player. When mainplayerroot is missing,
                // or its name matches the victim, the m_baseRootManager name is checked instead.
                if(GamePlaySingleton.mainplayerroot && deathname != GamePlaySingleton.mainplayerroot.playerFightStatus.playerstatus.m_PlayerName)
                {
                    UIMethods.OpenPopUp(killPops_FirstBlood.popPrefab, this.transform, false).GetComponent<UIPanel_FirstBlood>().initial(killername, deathname, isself);
                }
                else if(GamePlaySingleton.m_baseRootManager && deathname != GamePlaySingleton.m_baseRootManager.playerFightStatus.playerstatus.m_PlayerName)
                {
                    UIMethods.OpenPopUp(killPops_FirstBlood.popPrefab, this.transform, false).GetComponent<UIPanel_FirstBlood>().initial(killername, deathname, isself);
                }
            }
        }
        
    }

    /// <summary>
    /// 检查是否应该弹出游戏时间的提示
    /// </summary>
    public void OverTimePopUp()
    {
        // Opens at most once for the life of this component, since nothing here clears
        // overTimePops.poped.
        if (!overTimePops.poped)
        {
            UIMethods.OpenPopUp(overTimePops.popPrefab, this.transform, false);
            overTimePops.poped = true;
        }
    }

    void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        // Whole seconds left, with each operand truncated before the subtraction. Example: total
        // 300 and passed 59.8 give 300 - 59 = 241.
        int countdown = (int)PUNSingleton.ObtotalTime - (int)(float)PUNSingleton.ObpassTime;

        if (PUNSingleton.multipleGameStatus != FightingGameStatus.None)
        {
            // An entry needs an exact match with the remaining seconds. Because this runs every
            // frame through that whole second, the poped flag keeps it to one pop, and break
            // limits it to one entry per frame.
            foreach (KillsPopBase TimePop in TimePops)
            {
                if (TimePop.killNum == countdown && !TimePop.poped)
                {
                    UIMethods.OpenPopUp(TimePop.popPrefab, this.transform, false);
                    TimePop.poped = true;
                    break;
                }
            }
        }

        //还未开始游戏前的文字显示
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown)
        {
            // Offline the time left before the start is measured against Time.time. Online it uses
            // PhotonNetwork.time, the shared network clock.
            float countdown2 = gameplaymanager.ObstartTimestamp - Time.time;

            if (GamePlaySingleton.b_ConnectNetwork)
            {
                countdown2 = gameplaymanager.ObstartTimestamp - (float)PhotonNetwork.time;
            }

            // Opens the first unopened entry whose threshold is above the remaining time, one per
            // frame. Example: entries listed as 3, 2, 1 and 2.5 seconds left open entry 3 now and
            // entry 2 below 2 seconds, so the list order decides which opens first.
            for (int i = 0; i < preStartCountDown.Length; i++)
            {
                if(!preStartCountDown[i].poped && countdown2 < preStartCountDown[i].killNum)
                {
                    UIMethods.OpenPopUp(preStartCountDown[i].popPrefab, this.transform, false);
                    preStartCountDown[i].poped = true;
                    break;
                }
            }
        }

        //时间到，游戏结束
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Finished && (float)PUNSingleton.ObpassTime == 0f && PUNSingleton.ObtimeUpAndGameOver && !timeUpPops.poped)
        {
            // Reached only when the match is Finished, the passed time reads exactly 0 and
            // ObtimeUpAndGameOver is set; timeUpPops.poped allows one pop.
            UIMethods.OpenPopUp(timeUpPops.popPrefab, this.transform, false);
            timeUpPops.poped = true;
        }
    }

    public void ShowPennonCountDown(int timer)
    {
        foreach(KillsPopBase pennoncountdown in PennonCountDown)
        {
            // Needs an exact timer match; once an entry has popped it stays silent until
            // ResetPennonCountDownBool runs.
            if(!pennoncountdown.poped && pennoncountdown.killNum == timer)
            {
                UIMethods.OpenPopUp(pennoncountdown.popPrefab, this.transform, false);
                pennoncountdown.poped = true;
                break;
            }
        }
    }

    public void ResetPennonCountDownBool()
    {
        // Clears every flag countdown entry so a later flag countdown can show the same numbers
        // again.
        foreach (KillsPopBase pennoncountdown in PennonCountDown)
        {
            if (pennoncountdown.poped)
            {
                pennoncountdown.poped = false;
            }
        }
    }

    /// <summary>
    /// 检查玩家频繁点击换枪按钮提示
    /// </summary>
    /// <param name="clicknum"></param>
    public bool PopWeaponFireTips(int clicknum)
    {
        if(weaponFireTips != null)
        {
            // Opens a new tip on every call with clicknum 5 or more. The returned true is the
            // caller's only sign that the tip was shown.
            if (clicknum >= 5)
            {
                UIMethods.OpenPopUp(weaponFireTips.popPrefab, this.transform, false);
                return true;
            }
        }

        return false;
    }
}
