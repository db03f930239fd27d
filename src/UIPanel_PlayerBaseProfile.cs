/*
 * Fills the player profile screen from PlayerSingleton, PlayerGameDataSingleton and the
 * CC_GameManager tables: name, UID, level, VIP level, trophy value, experience bar, avatar, and
 * most-used hero and weapon. Start looks up the game manager first, because RefreshPlayerHobby
 * reads its level, character and weapon tables. The avatar panel calls RefreshPlayerHobby again
 * after a change. The other handlers toggle sub-panels, open the level popup, pass account
 * switching to the SDK object, or add a level when cheats are enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UIPanel_PlayerBaseProfile : MonoBehaviour
{
    // UI界面
    public Image img_PlayerAvatar;

    public Text txt_PlayerShowName;
    public Text txt_PlayerUid;
    public Text txt_PlayerLevel;
    public Text txt_PlayerVIPLevel;
    public Text txt_PlayerCrrtCup;
    public Text txt_PlayerWinNum;
    public Text txt_Player3StarNum;
    public Text txt_HobbyWeapon;
    public Text txt_HobbyHero;
    public Text txt_Exp;
    public Slider slider_Exp;

    public GameObject button_PlayerSetting;
    public GameObject button_GuestToFormal;
    public GameObject panel_GuestToFormal;
    public GameObject panel_PlayerSafeInfo;
    public GameObject panel_PlayerCurrentLevel;

    private CC_GameManager gamemanager;

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        CheckIsGuest();
        RefreshPlayerHobby();
    }

    public void ForceOpen_ChangeName()
    {
        BttnClick_OpenSafeInfo();
    }

    public void CheckIsGuest()
    {
        txt_PlayerShowName.text = PlayerSingleton.player_ShowingUserName;
        txt_PlayerUid.text = PlayerSingleton.player_UID.ToString();
        // Level is stored zero-based, so a stored 4 shows as 5. A VIP level of 0 shows an empty
        // label.
        txt_PlayerLevel.text = (((int)PlayerSingleton.antiplayerbasedata.plevel) + 1).ToString();
        txt_PlayerVIPLevel.text = ((int)PlayerSingleton.antiplayerbasedata.viplevel)==0?string.Empty:PlayerSingleton.antiplayerbasedata.viplevel.ToString();
        
        txt_PlayerCrrtCup.text = PlayerSingleton.antiplayerbasedata.btpwr.ToString();

        button_GuestToFormal.SetActive(false);
        panel_GuestToFormal.SetActive(false);
        button_PlayerSetting.SetActive(true);
        
        // A player with neither a password nor a nickname counts as a guest, and the upgrade
        // button replaces the settings button.
        if(string.IsNullOrEmpty(PlayerSingleton.player_PSW) && string.IsNullOrEmpty(PlayerSingleton.player_NickName))
        {
            button_GuestToFormal.SetActive(true);
            button_PlayerSetting.SetActive(false);
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_SDKAccount()
    {
        gamemanager.sdkmain.SwitchAccount();
    }
    
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_GuestToFormal()
    {
        panel_GuestToFormal.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CloseGuestToFormal()
    {
        panel_GuestToFormal.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OpenSafeInfo()
    {
        panel_PlayerSafeInfo.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CloseSafeInfo()
    {
        panel_PlayerSafeInfo.SetActive(false);
        // Closing the panel redraws the shown name from PlayerSingleton.
        txt_PlayerShowName.text = PlayerSingleton.player_ShowingUserName;
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OpenPlayerCurrentLevel()
    {
        GameObject go = UIMethods.OpenPopUp_Tips(panel_PlayerCurrentLevel);

        // The popup receives the current stored level.
        go.GetComponent<UIPanel_PlayerLevelUp>().PlayerLevelUp((int)PlayerSingleton.antiplayerbasedata.plevel, gamemanager);
    }

    public void RefreshPlayerHobby()
    {
        // Progress is measured against the next level's minExp. At stored level 2, with crrtexp
        // 250 and entry 3's minExp 500, the label reads 250/500 and the slider is 0.5. At the
        // table's last index there is no next entry, so the raw exp and a full bar are shown.
        if ((int)PlayerSingleton.antiplayerbasedata.plevel < gamemanager.expGet.playerPerLevel.Length - 1)
        {
            txt_Exp.text = PlayerSingleton.antiplayerbasedata.crrtexp.ToString() + "/" + gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel + 1].minExp.ToString();
            slider_Exp.value = (int)PlayerSingleton.antiplayerbasedata.crrtexp * 1.0f / gamemanager.expGet.playerPerLevel[(int)PlayerSingleton.antiplayerbasedata.plevel + 1].minExp;
        }
        else
        {
            txt_Exp.text = PlayerSingleton.antiplayerbasedata.crrtexp.ToString();
            slider_Exp.value = 1.0f;
        }

        // Integer division by 100 recovers the character index from the avatar ID; for example,
        // 1203 gives 12. The image is left unchanged if either lookup returns -1.
        int charIdx = gamemanager.CharacterIndex_To_ListIndex(PlayerSingleton.pPlayerBase.avatarid / 100);
		if (charIdx != -1) {
			int outlookidx = gamemanager.OutlookIndex_To_ListIndex (PlayerSingleton.pPlayerBase.avatarid / 100, PlayerSingleton.pPlayerBase.avatarid);
			if (outlookidx != -1)
				img_PlayerAvatar.sprite = gamemanager.characters [charIdx]._characterOutlook [outlookidx].Avatar;
		}

        txt_PlayerWinNum.text = PlayerSingleton.antiplayerbasedata.maxwin.ToString();

        //显示玩家数据->最爱英雄
        int temp = 0;
        // Strict less-than keeps the earliest entry on ties. Entry 0 is read unconditionally, so
        // the list needs at least one item. If the top usage count is 0, the hero label shows N/A.
        for (int i = 1; i < PlayerGameDataSingleton.antiplayergamedata_hero.Count; i++)
        {
            if ((int)PlayerGameDataSingleton.antiplayergamedata_hero[temp].usdN < (int)PlayerGameDataSingleton.antiplayergamedata_hero[i].usdN)
            {
                temp = i;
            }
        }
        if((int)PlayerGameDataSingleton.antiplayergamedata_hero[temp].usdN == 0)
        {
            txt_HobbyHero.text = "N/A";
        }
        else
        {
            int tempt = gamemanager.CharacterIndex_To_ListIndex((int)PlayerGameDataSingleton.antiplayergamedata_hero[temp].id);
            txt_HobbyHero.text = StrUtil.GetText(FileType.HeroIntro, gamemanager.characters[tempt]._characterBase.FormalName);
        }

        //显示玩家数据->最爱武器
        int temp2 = 0 ;
        // Runs the same most-used search over weapons, with the same tie and N/A rules.
        for(int i = 1;i < PlayerGameDataSingleton.antiplayergamedata_weapon.Count;i++)
        {
            if((int)PlayerGameDataSingleton.antiplayergamedata_weapon[temp2].usdN < (int)PlayerGameDataSingleton.antiplayergamedata_weapon[i].usdN)
            {
                temp2 = i;
            }
        }
        if ((int)PlayerGameDataSingleton.antiplayergamedata_weapon[temp2].usdN == 0)
        {
            txt_HobbyWeapon.text = "N/A";
        }
        else
        {
            int tempt2 = gamemanager.WeaponIndex_To_ListIndex((int)PlayerGameDataSingleton.antiplayergamedata_weapon[temp2].id);
            txt_HobbyWeapon.text = StrUtil.GetText(FileType.WeaponIntro, gamemanager.weapons[tempt2]._weaponBase.FormalName);
        }
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_CheatAddPlayerLevel()
    {
        if (!GamePlaySingleton.enableCheat)
            return;

        // Unlike the info panel's cheat, this only bumps, saves and sends the level; it does not
        // run the level-up check.
        PlayerSingleton.antiplayerbasedata.plevel++;
        PlayerSingleton.SetPlayerLevel();

        if (ServerSingleton.b_useRabbitMQ)
        {
            gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
        }
    }
}
