/*
 * Shows a daily sign-in reward calendar and claims one day's reward per sign-in. Start finds the
 * game manager and calls Initial, which, when claim data exists, draws each day's icon, amount and
 * signed mark from PlayerGameDataSingleton.antiUserClaimInfo and sets the buttons. Signing
 * advances days by one. When RabbitMQ is in use, it also registers this panel as the claim-write
 * callback and sends the claim to the server. The success callback shows the reward popup, updates
 * the battle-win count and closes the popup; the failure callback resends the same claim.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Net.Sockets;
using ExitGames.Client.Photon;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPanel_SignUp : MonoBehaviour, IWriteClaimInfo {

    /// <summary>
    /// Closed at the end of a successful claim.
    /// </summary>
    public Popup m_pop;
    /// <summary>
    /// Popup prefab for every reward that is not a chest; it must carry a UIMsg_PurchaseSkin
    /// component.
    /// </summary>
    public GameObject tips_PurchasedItem;

    public GameObject VFX_GetCoinReward;
    public RectTransform coinAnimFlyTo = null;

    public Button button_Sign;
    public Button button_Close;

    public Sprite sprite_Coin; //用于显示图标样式
    public Sprite sprite_Diamond;

    /// <summary>
    /// Indexed by day minus one, in step with claims; these arrays and tips_Signed need at least as
    /// many entries as claims has items.
    /// </summary>
    public Image[] img_GetIcon;
    public Text[] txt_Num;

    public GameObject[] tips_Signed;

    /// <summary>
    /// Set in Start; Show, the tooltip and the callbacks read icons, names and drop types through
    /// it, so Initial must run after the lookup.
    /// </summary>
    private CC_GameManager gamemanager;

    /// <summary>
    /// Popup prefab opened under this panel's parent when the claimed reward is a chest; its
    /// UIPanel_ChestDrop receives the reward id.
    /// </summary>
    public GameObject panel_OpenEgg;
    /// <summary>
    /// Tooltip moved over a pressed day's icon and hidden again on pointer up.
    /// </summary>
    public GameObject panel_Intro;
    public Text txt_IntroSignDays;
    public Text txt_IntroSignReward;

    void Start()
    {
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        Initial();
    }

    private void Initial()
    {
        // With no claim data nothing is drawn and the buttons keep their scene state.
        if (PlayerGameDataSingleton.antiUserClaimInfo == null || PlayerGameDataSingleton.antiUserClaimInfo.claims == null)
            return;

        Show();

        // Signing is offered when deltaDaysFromFirstSign is -1 or equals days, and Close is
        // blocked under that same equality. Example: days 2 and delta 2 show an active Sign button
        // that signs day 3; days 3 and delta 2 hide it.
        button_Sign.gameObject.SetActive(PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign == -1 || PlayerGameDataSingleton.antiUserClaimInfo.days == PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign);
        button_Sign.interactable = PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign == -1 || PlayerGameDataSingleton.antiUserClaimInfo.days == PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign;

        //签到成功后，不可关闭界面
        button_Close.interactable = PlayerGameDataSingleton.antiUserClaimInfo.days != PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign;

        panel_Intro.SetActive(false);
    }

    private void Show()
    {
        //刷新所有签到奖励
        for (int i = 0; i < PlayerGameDataSingleton.antiUserClaimInfo.claims.Count; i++)
        {
            // An amount of 1 shows no label; any other shows as x plus the amount, so 50 gives
            // x50.
            txt_Num[i].text = PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardnum == 1 ? string.Empty : "x" + PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardnum.ToString();

            // Reward ids are classed by value and digit count: 0 coin, 1 diamond, three digits a
            // chest, four a hero fragment, five a weapon fragment, six a skin fragment; other ids
            // keep the current sprite.
            if (PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid == 0)
                img_GetIcon[i].sprite = sprite_Coin;
            else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid == 1)
                img_GetIcon[i].sprite = sprite_Diamond;
            else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid.ToString().Length == 3)
                img_GetIcon[i].sprite = gamemanager.chestSpawnInDifference[gamemanager.ChestID_To_EggListIndex(PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid)].Icon;
            else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid.ToString().Length == 4)
            {//英雄碎片
                // Lookups return -1 when the id is not in the manager's lists, and the icon is
                // then left unchanged.
                int ind = gamemanager.CharacterIndex_To_ListIndex(PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid);
                if (ind != -1)
                    img_GetIcon[i].sprite = gamemanager.characters[ind]._characterBase.Avatar;
            }
            else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid.ToString().Length == 5)
            {//武器碎片
                int ind = gamemanager.WeaponIndex_To_ListIndex(PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid);
                if (ind != -1)
                    img_GetIcon[i].sprite = gamemanager.weapons[ind]._weaponBase.Icon;
            }
            else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid.ToString().Length == 6)
            {//皮肤碎片
                // A six-digit skin id holds its hero id in all but the last two digits: 100102 /
                // 100 gives hero 1001, and the skin is looked up under that hero.
                int hrindex = PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid / 100;
                int hind = gamemanager.CharacterIndex_To_ListIndex(hrindex);
                int sind = gamemanager.OutlookIndex_To_ListIndex(hrindex, PlayerGameDataSingleton.antiUserClaimInfo.claims[i].rewardid);
                if (hind != -1 && sind != -1)
                    img_GetIcon[i].sprite = gamemanager.characters[hind]._characterOutlook[sind].Avatar;
            }

            // Slots before the signed-day count get the signed mark: with days 2, slots 0 and 1
            // are marked.
            if (i < PlayerGameDataSingleton.antiUserClaimInfo.days)
            {
                tips_Signed[i].SetActive(true);
            }
            else
            {
                tips_Signed[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Takes a 1-based day from a pressed slot. It places the tooltip over that day's icon and
    /// fills in the day number and a reward name, using the same id classes as Show; an unmatched
    /// id leaves the name empty.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Sign(int day)
    {
        panel_Intro.SetActive(true);
        panel_Intro.transform.position = img_GetIcon[day - 1].transform.position;
        txt_IntroSignDays.text = day.ToString();
        string text = string.Empty;
        if (PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid == 0)
        {
            text = "金币";
        }
        else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid == 1)
        {
            text = "钻石";
        }
        else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid.ToString().Length == 3)
        {
            text = gamemanager.chestSpawnInDifference[gamemanager.ChestID_To_EggListIndex(PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid)].Name;
        }
        else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid.ToString().Length == 4)
        {
            text = "英雄碎片";
        }
        else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid.ToString().Length == 5)
        {
            text = "武器碎片";
        }
        else if (PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid.ToString().Length == 6)
        {
            text = "皮肤碎片";
        }
        txt_IntroSignReward.text = text;
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_OnPointUp()
    {
        panel_Intro.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Sign()
    {
        // Repeats the availability test from Initial, so a click when signing is not offered does
        // nothing; otherwise the next day, days plus one, is signed.
        if (PlayerGameDataSingleton.antiUserClaimInfo == null || (PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign != -1 && PlayerGameDataSingleton.antiUserClaimInfo.days != PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign))
            return;

        Sign(PlayerGameDataSingleton.antiUserClaimInfo.days + 1);
    }

    /// <summary>
    /// days is set to the new day before any server reply arrives; both callbacks find the claim
    /// through days minus one, so this order is required.
    /// </summary>
    private void Sign(int day)
    {
        //检查本天内的奖品是否已经领取
        if (PlayerGameDataSingleton.antiUserClaimInfo.claims[day-1].rewardstatus == 1)
            return;

        //要保存的内容为：
        PlayerGameDataSingleton.antiUserClaimInfo.days = day;

        //提交到服务器写表
        if (ServerSingleton.b_useRabbitMQ)
        {
            // Registering first lets the client manager call back into this panel's
            // IWriteClaimInfo methods.
            gamemanager.rabbitmqclientmanager.iWriteClaimInfo = this;
            // The 1 matches the rewardstatus value that Sign treats as already claimed; the date
            // is sent as the current day of year.
            gamemanager.rabbitmqclientmanager.WriteClaimInfo(
                PlayerGameDataSingleton.antiUserClaimInfo.claims[day-1].claimid,
                PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardid,
                PlayerGameDataSingleton.antiUserClaimInfo.claims[day - 1].rewardnum,
                1,
                GameTimeSingleton.DateOfYear(GameTimeSingleton.today()));
        }
    }


    public void OnWriteClaimInfo_Success()
    {
        // A destroyed panel compares equal to null under Unity's object equality, so a reply after
        // the panel is gone is ignored.
        if (!this) return;
 
        tips_Signed[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].SetActive(true);

        // Chests open the chest popup; every other drop type opens the item popup with the amount,
        // id, type and the sign-in label.
        DropType drt =  gamemanager.ProductID_To_DropType(PlayerGameDataSingleton.antiUserClaimInfo.claims[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].rewardid);
        if (drt == DropType.EGG)
        {//宝箱
            UIMethods.OpenPopUp(panel_OpenEgg, transform.parent, false).GetComponent<UIPanel_ChestDrop>().ChestSpawnerID = PlayerGameDataSingleton.antiUserClaimInfo.claims[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].rewardid;
        }
        else
        {
            UIMethods.OpenPopUp(tips_PurchasedItem, null, false).GetComponent<UIMsg_PurchaseSkin>().Initial(gamemanager, PlayerGameDataSingleton.antiUserClaimInfo.claims[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].rewardnum, PlayerGameDataSingleton.antiUserClaimInfo.claims[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].rewardid, drt, "签到");
        }

        // Buttons are reset with the same tests as Initial, now against the updated days.
        button_Sign.gameObject.SetActive(PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign == -1 || PlayerGameDataSingleton.antiUserClaimInfo.days == PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign);
        button_Sign.interactable = PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign == -1 || PlayerGameDataSingleton.antiUserClaimInfo.days == PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign;
        button_Close.interactable = PlayerGameDataSingleton.antiUserClaimInfo.days != PlayerGameDataSingleton.antiUserClaimInfo.deltaDaysFromFirstSign;

        // The battle-win count is loaded, reported with the current cup tier name, then reset to 0
        // for tiers up to 3 or halved above that (7 becomes 3 by integer division), and saved.
        PlayerSingleton.GetBattleWinNum();

        gamemanager.trackingManager.CustomEvent_BattleWinNum(
            gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName,
            PlayerSingleton.battleWin);

        if ((int)PlayerSingleton.antiplayerbasedata.crrtcuptie <= 3)
        {
            PlayerSingleton.battleWin = 0;
        }
        else
        {
            PlayerSingleton.battleWin /= 2;
        }

        PlayerSingleton.SetBattleWinNum();

        // An open hero-select panel is forced to redraw after the claim.
        if (FindObjectOfType(typeof(UIPanel_SelectHero)))
        {
            UIPanel_SelectHero uiph = (UIPanel_SelectHero)FindObjectOfType(typeof(UIPanel_SelectHero));
            uiph.ForceRefresh();
        }

        m_pop.Close();
    }

    public bool OnWriteClaimInfo_Failed()
    {
        // Returns false only for a destroyed panel; otherwise it resends the current day's claim
        // with the same values and returns true.
        if (!this)
            return false;

        gamemanager.rabbitmqclientmanager.WriteClaimInfo(
            PlayerGameDataSingleton.antiUserClaimInfo.claims[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].claimid,
            PlayerGameDataSingleton.antiUserClaimInfo.claims[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].rewardid,
            PlayerGameDataSingleton.antiUserClaimInfo.claims[PlayerGameDataSingleton.antiUserClaimInfo.days - 1].rewardnum,
            1,
            GameTimeSingleton.DateOfYear(GameTimeSingleton.today()));
        return true;
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Close()
    {
        // Only refreshes the menu tips.
        MenuTips.RefreshTips();
    }

}
