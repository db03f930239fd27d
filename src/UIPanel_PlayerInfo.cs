/*
 * Drives the main-screen player header. It plays the experience-gain animation, commits the
 * pending exp, levels the player up and shows the cup tier's stars, then keeps the name, level,
 * cup, avatar and exp bar current every frame. On Start, RefreshFlyingAnim reads
 * CurrencySingleton.tempExp and chains ExpAddAnim with the YieldSpawnAnimExp coroutine. These call
 * each other until the last flying icon commits deltaexp to PlayerSingleton and runs
 * CheckPlayerLevelUp, with deltaexp and repeattimer_exp as the state shared across the chain. The
 * cheat handlers work only when GamePlaySingleton.enableCheat is set; they unlock content, reset
 * data or load AI maps directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIPanel_PlayerInfo : MonoBehaviour
{
    public GameObject cheatButton_ReleaseAll;
    public GameObject cheatButton_DeleteAll;
    public GameObject cheatButton_LoadAILevel;

    public Text txt_PlayerName;
    public Text txt_PlayerUid;
    public Text txt_PlayerLevel;
    public Image img_CupIcon;
    public Text txt_CrrtCupName;
    public Text txt_Exp;
    public Slider slider_Exp;

    public Image img_PlayerAvatar;

    public GameObject PanelTips_CupTieChange;
    public GameObject PanelTips_PlayerLevelUp;
    public GameObject panelTips_ReachTopCup;

    public UIPanel_Start uipanel_Start;

    public GameObject animGetNew;
    public Transform placeholder_AnimFrom;
    public Transform placeholder_AnimTO_Exp;

    public GameObject panel_Stars;
    public GameObject panel_SettleMatch;
    /// <summary>
    /// Star images. Each star's parent is the slot frame that is shown or hidden per cup tier.
    /// </summary>
    public GameObject[] stars;

    /// <summary>
    /// deltaexp holds the exp being animated until it is committed. repeattimer_exp counts the
    /// flying icons still to spawn.
    /// </summary>
    private int deltaexp;
    private int tempexp;
    private int repeattimer_exp = 6;
    private CC_GameManager gamemanager;

    /// <summary>
    /// These cache the last drawn avatar ID and exp, so UpdateShowing redraws them only on change.
    /// The initial -1 forces a draw on the first frame.
    /// </summary>
    private int tempCrrtAvatarID = -1;
    private int tempCrrtExp = -1;

    // Use this for initialization
    void Start()
    {
        cheatButton_ReleaseAll.SetActive(GamePlaySingleton.enableCheat);
        cheatButton_DeleteAll.SetActive(GamePlaySingleton.enableCheat);
        cheatButton_LoadAILevel.SetActive(GamePlaySingleton.enableCheat);
        
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        // The showing name is resolved once here, and UpdateShowing copies it into the label every
        // frame.
        PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();

        RefreshFlyingAnim();
    }

    public void RefreshFlyingAnim()
    {
        tempexp = (int)CurrencySingleton.tempExp;

        ExpAddAnim();
        CheckCupTierChange();
    }

    void ExpAddAnim()
    {
        // A fresh gain spawns one icon per exp point, up to six: tempExp 3 gives three icons and
        // 10 gives six. tempexp is zeroed so that later calls from the coroutine fall through to
        // the branches below.
        if (tempexp > 0)
        {
            deltaexp = tempexp;
            repeattimer_exp = tempexp;
            tempexp = 0;

            repeattimer_exp = Mathf.Clamp(repeattimer_exp, 0, 6);

            // The flag marks the final icon. With a gain of 1, the first icon is already the last.
            StartCoroutine("YieldSpawnAnimExp", repeattimer_exp == 1);
        }
        else if (deltaexp > 0 && repeattimer_exp > 1)
        {
            // While more than one icon is left, this spawns another, which calls back here when it
            // finishes.
            StartCoroutine("YieldSpawnAnimExp", false);
        }
        else if (deltaexp > 0 && repeattimer_exp == 1)
        {
            StartCoroutine("YieldSpawnAnimExp", true);
        }else
        {
            // With no pending gain, the level check still runs, so exp that is already stored gets
            // settled.
            CheckPlayerLevelUp();
        }
    }

    IEnumerator YieldSpawnAnimExp(bool last)
    {
        // Icons spawn 0.3 seconds apart, and each one flies from placeholder_AnimFrom to the exp
        // bar.
        yield return new WaitForSeconds(0.3f);

        GameObject anim = UIMethods.OpenPopUp(animGetNew, transform.parent.parent, false);
        anim.GetComponent<UITweenAnimControl>().Initial(placeholder_AnimFrom, placeholder_AnimTO_Exp.transform, 3, 0, null);

        repeattimer_exp--;

        if (last)
        {
            // Only the last icon adds the gain and clears the cached tempExp, so the exp is stored
            // once no matter how many icons played.
            PlayerSingleton.antiplayerbasedata.crrtexp += deltaexp;
            PlayerSingleton.SetPlayerExp();//保存经验

            CurrencySingleton.tempExp = 0;
            CurrencySingleton.SetTempExp();//清除经验缓存

            CheckPlayerLevelUp();
            deltaexp = 0;
        }
        else
        {
            ExpAddAnim();
        }
    }

    void CheckCupTierChange()
    {
        // A season in settlement (sttlmtch 1) shows the settle panel instead of the stars.
        if ((int)PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == 1)
        {
            panel_Stars.SetActive(false);
            panel_SettleMatch.SetActive(true);
        }
        else
        {
            panel_Stars.SetActive(true);
            panel_SettleMatch.SetActive(false);

            for (int i = 0; i < stars.Length; i++)
            {
                // Slots below the tier's Upgrade_StarNum are shown, and stars below crrtstar are
                // lit. With values 3 and 2, slots 0 to 2 appear and stars 0 to 1 are lit.
                stars[i].transform.parent.gameObject.SetActive(i < gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].Upgrade_StarNum);

                stars[i].SetActive(i < PlayerSingleton.antiplayerbasedata.crrtstar);
            }
        }
    }

    void CheckPlayerLevelUp()
    {
        //检查经验值，如果大于下一级的所需经验值，则需要升级；
        if ((int)PlayerSingleton.antiplayerbasedata.plevel >= gamemanager.expGet.playerPerLevel.Length - 1 ||
            (int)PlayerSingleton.antiplayerbasedata.crrtexp < gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel + 1].minExp)
        {
            // When no level is gained, the eighth flag is sent only if crrtexp differs from
            // originalPlayerBaseInfo.exp.
            if (ServerSingleton.b_useRabbitMQ)
            {
                if ((int)PlayerSingleton.antiplayerbasedata.crrtexp != PlayerSingleton.originalPlayerBaseInfo.exp)
                {
                    gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
                }
            }

            return;
        }

        // The level before the gain is kept so the popup can show it.
        int plevelbackup = (int)PlayerSingleton.antiplayerbasedata.plevel;

        // Each step enters the next level and subtracts that level's minExp. With exp 350 and
        // minExp values of 100, 200 and 400 for levels 1 to 3, level 0 becomes level 2 with 50
        // left over. The loop stops at the table's last index.
        while ((int)PlayerSingleton.antiplayerbasedata.plevel < gamemanager.expGet.playerPerLevel.Length - 1 && (int)PlayerSingleton.antiplayerbasedata.crrtexp >= gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel + 1].minExp)
        {
            PlayerSingleton.antiplayerbasedata.plevel ++;
            PlayerSingleton.antiplayerbasedata.crrtexp -= gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel].minExp;
        }

        if (ServerSingleton.b_useRabbitMQ)
        {
            // Sends the sixth and eighth flags together: the sixth is the one the level cheats
            // send, and the eighth is the one sent for an exp-only change.
            gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, false, true, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
        }

        PlayerSingleton.SetPlayerLevel();

        if ((int)PlayerSingleton.antiplayerbasedata.plevel != 0)
        {
            GameObject anim = UIMethods.OpenPopUp_Tips(PanelTips_PlayerLevelUp);
            anim.GetComponent<UIPanel_PlayerLevelUp>().PlayerLevelUp(plevelbackup, gamemanager);
        }

        // The start panel is refreshed after the new level is saved.
        uipanel_Start.Refresh();
    }

    void Update()
    {
        // Runs every frame. The name, UID, level and cup labels are rewritten each time, while the
        // avatar and exp are redrawn only on change.
        UpdateShowing();
    }

 
    public void UpdateShowing()
    {
        // Unity's null check skips labels that are unassigned or destroyed, so the header works
        // with any subset of them wired up.
        if (txt_PlayerName)
            txt_PlayerName.text = PlayerSingleton.player_ShowingUserName;

        if (txt_PlayerUid)
            txt_PlayerUid.text = PlayerSingleton.player_UID.ToString();

        if (txt_PlayerLevel)
            txt_PlayerLevel.text = (((int)PlayerSingleton.antiplayerbasedata.plevel) + 1).ToString();

        if (img_CupIcon)
            img_CupIcon.sprite = gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].CupIcon;

        if (txt_CrrtCupName)
            txt_CrrtCupName.text = gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName;

        // Division by 100 gives the character index, matching the id*100+1 outlook IDs that the
        // unlock cheat writes.
        if (img_PlayerAvatar && tempCrrtAvatarID != PlayerSingleton.pPlayerBase.avatarid)
        {
            int charIndex = gamemanager.CharacterIndex_To_ListIndex(PlayerSingleton.pPlayerBase.avatarid / 100);

            if (charIndex != -1)
            {
                int outlookidx = gamemanager.OutlookIndex_To_ListIndex (PlayerSingleton.pPlayerBase.avatarid / 100, PlayerSingleton.pPlayerBase.avatarid);
				if (outlookidx != -1) {
					img_PlayerAvatar.sprite = gamemanager.characters [charIndex]._characterOutlook [outlookidx].Avatar;
                    tempCrrtAvatarID = PlayerSingleton.pPlayerBase.avatarid;
				}
                else
				{
					// An ID whose outlook is missing is replaced with 100101 and sent to the
					// server. The cache is not updated here, so the next frame looks up the
					// replacement ID.
					PlayerSingleton.pPlayerBase.avatarid = 100101;
					gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null,false,false,false,false,true,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false,false);
				}
            }
        }

        if (txt_Exp && tempCrrtExp != (int)PlayerSingleton.antiplayerbasedata.crrtexp)
        {
            tempCrrtExp = (int)PlayerSingleton.antiplayerbasedata.crrtexp;

            // Shows the same next-level progress as the profile panel. At the last level, a
            // localized common text is appended and the bar is full.
            if ((int)PlayerSingleton.antiplayerbasedata.plevel < gamemanager.expGet.playerPerLevel.Length - 1)
            {
                txt_Exp.text = PlayerSingleton.antiplayerbasedata.crrtexp.ToString() + "/" + gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel + 1].minExp.ToString();

                slider_Exp.value = (int)PlayerSingleton.antiplayerbasedata.crrtexp * 1.0f / gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel + 1].minExp;
            }
            else
            {
                txt_Exp.text = PlayerSingleton.antiplayerbasedata.crrtexp.ToString() + StrUtil.GetText(FileType.Common, "满级");
                slider_Exp.value = 1.0f;
            }
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CheatAddPlayerLevel()
    {
        if (!GamePlaySingleton.enableCheat)
            return;

        PlayerSingleton.antiplayerbasedata.plevel++;
        PlayerSingleton.SetPlayerLevel();
        if (ServerSingleton.b_useRabbitMQ)
        {
            gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
        }
        // Unlike the profile's cheat, this runs the level-up check, which may level the player
        // further if stored exp already covers the next threshold.
        CheckPlayerLevelUp();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_DeleteAll()
    {
        if (!GamePlaySingleton.enableCheat)
            return;

        SystemSingleton.ResetAll();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_LoadAILevel()
    {
        if (!GamePlaySingleton.enableCheat)
            return;

		// Selects an AI cup 1vAI match and turns off the network connection before loading. The
		// map name doubles as the scene name.
		PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
		PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_AI;
		PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1vAI;
        PUNSingleton.selectedMapName = "PVP_AI_ctf_02";

		GamePlaySingleton.b_ConnectNetwork = false;

		SceneManager.LoadScene(PUNSingleton.selectedMapName);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_LoadAILevel_0()
    {
        if (!GamePlaySingleton.enableCheat)
            return;

        PUNSingleton.selectedGamePlay.gameplayType = GamePlayType.RENBEVIA;
        PUNSingleton.selectedGamePlay.battlenameType = BattleNameType.Cup_AI;
        PUNSingleton.selectedGamePlay.multiPlayerType = MultiplePlayerType._1vAI;
        // Uses the same setup as BttnClick_LoadAILevel, with a different map.
        PUNSingleton.selectedMapName = "PVP_AI_ctf_01";

        GamePlaySingleton.b_ConnectNetwork = false;
        SceneManager.LoadScene(PUNSingleton.selectedMapName);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_UnlockAllHeroWeapon()
    {
        if (!GamePlaySingleton.enableCheat)
            return;

        CC_GameManager gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        // The unlock count for each of the three career groups is set to that group's full level
        // count and saved.
        PlayerGameDataSingleton.playergamedata_careerlvl_100.ulcklvl = gamemanager.battlefieldBase.careerlevels_100.levelbase.Length;
        PlayerGameDataSingleton.SetCareerLevelStarStatus("CareerLevel_100", PlayerGameDataSingleton.playergamedata_careerlvl_100);//保存数据

        PlayerGameDataSingleton.playergamedata_careerlvl_200.ulcklvl = gamemanager.battlefieldBase.careerlevels_200.levelbase.Length;
        PlayerGameDataSingleton.SetCareerLevelStarStatus("CareerLevel_200", PlayerGameDataSingleton.playergamedata_careerlvl_200);//保存数据

        PlayerGameDataSingleton.playergamedata_careerlvl_300.ulcklvl = gamemanager.battlefieldBase.careerlevels_300.levelbase.Length;
        PlayerGameDataSingleton.SetCareerLevelStarStatus("CareerLevel_300", PlayerGameDataSingleton.playergamedata_careerlvl_300);//保存数据

        for (int i = 0; i < PlayerGameDataSingleton.antiplayergamedata_hero.Count; i++)
        {
            // Every hero entry is marked unlocked, and an open weapon panel is refreshed for each
            // changed index.
            if (!(bool)PlayerGameDataSingleton.antiplayergamedata_hero[i].unlckd)
            {
                PlayerGameDataSingleton.antiplayergamedata_hero[i].unlckd = true;

                //解锁就刷新物品
                if (FindObjectOfType(typeof(UIPanel_Weapon_Main)))
                {
                    UIPanel_Weapon_Main uipanel_Weapon_Main = (UIPanel_Weapon_Main)FindObjectOfType(typeof(UIPanel_Weapon_Main));
                    uipanel_Weapon_Main.ForceRefresh(i);
                }
            }
        }

        if (ServerSingleton.b_useRabbitMQ)
        {
            gamemanager.rabbitmqclientmanager.WriteAllWeaponInfo();
        }

        for (int i = 0; i < gamemanager.characters.Count; i++)
        {
            int index = gamemanager.characters[i]._characterIndex;

            int arrayidx1 = gamemanager.CharacterIndex_To_ListIndex(index);
            int arrayidx = gamemanager.CharacterIndex_To_ArrayListIndex(index);

            // Each character's saved entry gets the outlook id times 100 plus 1, so id 12 gives
            // 1201. The entry is unlocked only if the character has a prefab, which overrides the
            // loop above. The character list and the saved hero list are indexed separately, which
            // is why there are two lookups.
            PlayerGameDataSingleton.antiplayergamedata_hero[arrayidx].cOlkIdx = (int)PlayerGameDataSingleton.antiplayergamedata_hero[arrayidx].id * 100 + 1;

            PlayerGameDataSingleton.antiplayergamedata_hero[arrayidx].unlckd = gamemanager.characters[arrayidx1]._characterBase.prefab != null;
        }

        if (ServerSingleton.b_useRabbitMQ)
        {
            gamemanager.rabbitmqclientmanager.WriteAllHeroInfo();
        }

        for (int i = 0; i < PlayerGameDataSingleton.antiplayergamedata_heroskin.Count; i++)
        {
            // Every skin gets lkd 1, the value the avatar panel treats as selectable.
            PlayerGameDataSingleton.antiplayergamedata_heroskin[i].lkd = 1;//默认解锁
        }

        if (ServerSingleton.b_useRabbitMQ)
        {
            gamemanager.rabbitmqclientmanager.WriteAllSkinInfo(gamemanager);
        }

        // Any open hero, character list and start panels are refreshed so the unlocks show at
        // once.
        if (FindObjectOfType(typeof(UIPanel_SelectHero)))
        {
            UIPanel_SelectHero uIPanel_SelectHero = (UIPanel_SelectHero)FindObjectOfType(typeof(UIPanel_SelectHero));
            uIPanel_SelectHero.ForceRefresh();
        }
        if (FindObjectOfType(typeof(UIPanel_AllCharacterList)))
        {
            UIPanel_AllCharacterList UIPanel_AllCharacterList = (UIPanel_AllCharacterList)FindObjectOfType(typeof(UIPanel_AllCharacterList));
            UIPanel_AllCharacterList.ForceRefresh();
        }


        // Level is set to 6 outright, then sent and saved the same way as in the level cheats.
        PlayerSingleton.antiplayerbasedata.plevel = 6;
        if (ServerSingleton.b_useRabbitMQ)
        {
            gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
        }
        PlayerSingleton.SetPlayerLevel();

        if (FindObjectOfType(typeof(UIPanel_Start)))
        {
            UIPanel_Start UIPanel_Start = (UIPanel_Start)FindObjectOfType(typeof(UIPanel_Start));
            UIPanel_Start.Refresh();
        }
    }
}
