/*
 * Account panel that shows the player's UID, display name, a masked password and email, and lets
 * the player buy a nickname change with diamonds. Opening the change form prices it from
 * achievement 44's progress. Editing the name validates it, and confirming runs local checks.
 * After that, either a zero-cost path or a diamond purchase request through the game manager's
 * client manager. A successful purchase sends the nickname update, and the update callbacks close
 * the form and refresh the shown name. The name and the price live in fields because they are set
 * in one handler and read in later callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Beebyte.Obfuscator;


public class UIPanel_PlayerSafeInfo : CurrencyChangeBase, IUpdateNickName
{
    public GameObject tips_NotEnoughDiamond;

    public Text txt_uid;
    public Text txt_uun;
    public Text txt_psw;
    public Text txt_email;

    public Text txt_diamondcostuun;
    public GameObject button_changeUun;
    public GameObject button_changePsw;
    public GameObject button_changeEmail;
    public Button button_ConfirmChangeUun;

    public Text txt_checkuidresult;
    public Text txt_changepswresult;
    public Text txt_changeemailresult;

    public GameObject panel_newUun;
    public GameObject panel_newPsw;
    public GameObject panel_newEmail;

    public InputField input_newUun;
    public InputField input_oldPsw;
    public InputField input_newPsw;
    public InputField input_newPsw2;
    public InputField input_newEmail_name;

    public GameObject panel_loading;

    CC_GameManager gamemanager;
    int diamondcost;

    void Start()
    {
        // Resolved once here; every purchase and update path below goes through this reference.
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        panel_loading.SetActive(false);

        txt_checkuidresult.text = string.Empty;
        txt_changepswresult.text = string.Empty;
        txt_changeemailresult.text = string.Empty;

        Show_Uid();
        Show_Uun();
        Show_Psw();
        Show_Email();
    }

    void Show_Uid()
    {
        txt_uid.text = PlayerSingleton.player_UID.ToString();
    }

    void Show_Uun()
    {
        panel_newUun.SetActive(false);
        button_changeUun.SetActive(true);
        txt_uun.text = PlayerSingleton.player_ShowingUserName;
    }

    void Show_Psw()
    {
        panel_newPsw.SetActive(false);
        button_changePsw.SetActive(true);
        txt_psw.text = "******";
    }

    void Show_Email()
    {
        panel_newEmail.SetActive(false);
        button_changeEmail.SetActive(true);
        txt_email.text = PlayerSingleton.player_Email;
    }

    [SkipRename]
    public void Bttn_OnInputFieldEndEdit()
    {
        // CheckUun returns "0" for an acceptable name, and any other string is the message shown
        // to the player.
        txt_checkuidresult.text = string.Empty;

        string uun = input_newUun.text.Trim();
        string result = PublicFunctions.CheckUun(uun, true);

        if (result != "0")
            txt_checkuidresult.text = result;

        // Confirm stays disabled until the trimmed name passes CheckUun.
        button_ConfirmChangeUun.interactable = result == "0";
    }

    [SkipRename]
    public void BttnClick_ChangeUun()
    {
        // Price is 50 diamonds per unit of achievement 44 progress, so a progress of 2 costs 100,
        // and a progress of 0 makes the change free.
        diamondcost = (int)AchievementSingleton.achievement.achievements[44].progress.crrt * 50;

        panel_newUun.SetActive(true);
        button_changeUun.SetActive(false);
        // A free change shows a fixed label in place of a number.
        txt_diamondcostuun.text = diamondcost == 0 ? "确定" : diamondcost.ToString();
    }
    [SkipRename]
    public void BttnClick_ConfirmChangeUun()
    {
        // Kept in a field because the purchase and nickname callbacks send this same name later.
        newuun = input_newUun.text.Trim();

        if (newuun == PlayerSingleton.player_NickName)
            return;

        // A false result from the word check blocks the name; this runs before the empty check, so
        // both messages share txt_checkuidresult.
        if (!SentiWordsSingleton.b_CheckSentiWord(newuun))
        {
            txt_checkuidresult.text = StrUtil.GetText(FileType.Common, "请不要使用敏感词");
            return;
        }

        if (string.IsNullOrEmpty(newuun))
        {
            txt_checkuidresult.text = StrUtil.GetText(FileType.Common, "请输入新昵称");
            return;
        }

        // Equal diamonds and price is enough, so a player with exactly 100 diamonds can pay a
        // price of 100.
        if ((int)CurrencySingleton.antyScurrency.diamond >= diamondcost)
        {
            // No purchase request is made at zero cost; the success handler is called directly so
            // the same update path runs.
            if (diamondcost == 0)
            {
                OnWritePurchaseInfo_DiamondCoin_Success();
            }
            else
            {
                gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(this,
                    diamondcost,
                    1,
                    "ChangeNickname",
                    PayChannel.Diamond);
            }
        }
        else
        {
            UIMethods.OpenPopUp(tips_NotEnoughDiamond);
        }
    }

    [SkipRename]
    public void BttnClick_CancelUun()
    {
        panel_newUun.SetActive(false);
        button_changeUun.SetActive(true);
    }

    public void OnUpdateNickNameSuccess()
    {
        // Unity's destroyed-object check: the callback can arrive after the panel is gone, and
        // then nothing is touched.
        if (!this)
            return;
        Show_Uun();
        panel_loading.SetActive(false);
        // Rename-related achievements are rechecked only after the server confirms the change.
        AchievementSingleton.Check_Achievement_43_to_45(gamemanager);
        panel_newUun.SetActive(false);
        button_changeUun.SetActive(true);
    }

    public void OnUpdateNickNameFailed()
    {
        if (!this)
            return;
        // A failed update resends the same stored name and keeps the loading panel up, so it
        // retries until a success callback arrives.
        gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NickName(newuun);
        panel_loading.SetActive(true);
    }

    string newuun;

    public override void OnWritePurchaseInfo_DiamondCoin_Success()
    {
        // Registering as the nickname receiver before sending lets the update result reach this
        // panel's callbacks.
        gamemanager.rabbitmqclientmanager.iUpdateNickname = this;
        gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NickName(newuun);
        panel_loading.SetActive(true);
    }

    public override void OnWritePurchaseInfo_DiamondCoin_Failed()
    {
        // The loading panel is hidden because no nickname request follows a failed purchase.
        panel_loading.SetActive(false);
        UIMethods.OpenPopUp(tips_NotEnoughDiamond);
    }
}
