/*
 * Turns a guest account into a formal one with a username, password and email. The class is itself
 * the ServerConnectManager and registers as the listener for both check-uid and guest-to-formal
 * replies in Start. Editing the username disables sign-up, validates it locally and asks the
 * server. OnPlayerCheckUid enables sign-up only for result "1". Bttn_Sign validates again, stores
 * the new details in PlayerSingleton and sends the request. OnUpdateGuest then handles the reply
 * stored in result_GuestToFormal.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_GuestToFormal : ServerConnectManager , ICheckUid , ServerConnectInterface_GuestToFormal
{
    public Button buttonSignUp;
    public Text txt_Result;
	public Text txt_checkUidResult;

	public InputField input_Uid;
	public InputField input_psw;
	public InputField input_cfmpsw;
	public InputField input_email_name;

    ServerConnectManager servemain;

    public UIMenu_Account_Main uimenumain;
    public UIPanel_PlayerBaseProfile uiplayerprofile;
    public GameObject panel_YouAreFobited;

	// Use this for initialization
	void Start () {
        // Without these assignments the server replies would not reach the callbacks below.
        serverlistener_checkuid = this;
        serverlistener_guesttoformal = this;

        // Sign-up stays disabled until a username check succeeds.
        buttonSignUp.interactable = false;
	}

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void Bttn_Sign()
    {
        txt_Result.text = string.Empty;
        
		string edit_uid = input_Uid.text.Trim ();
		string edit_psw = input_psw.text.Trim ();
		string edit_cfmpsw = input_cfmpsw.text.Trim ();
        string edit_email = input_email_name.text.Trim();

		// The two password fields are compared after trimming, so surrounding spaces are ignored.
		if (edit_psw != edit_cfmpsw) {
            ShowResult("密码不一致");
            return;
		}
		
        // The helpers return "0" on success. Any other string is the message shown to the user.
        string uresult = PublicFunctions.CheckUun(edit_uid, true);
        if (uresult != "0")
        {
            ShowResult(uresult);
            return;
        }

        string pswresult = PublicFunctions.CheckPassword(edit_psw);
        if (pswresult != "0")
        {
            ShowResult(pswresult);
            return;
        }

        // Written before the server replies. OnUpdateGuest persists them through
        // SetPlayer_NickName and SetPlayer_PSW only on success.
        PlayerSingleton.player_NickName = edit_uid;
        // PlayerSingleton keeps the MD5 of the password, while Player_GuestToFormal below is given
        // the trimmed text itself.
        PlayerSingleton.player_PSW = IOHelper.GetMd532(edit_psw);
        PlayerSingleton.player_Email = edit_email;

        Player_GuestToFormal(PlayerSingleton.player_UID.ToString(), edit_uid, edit_psw, edit_email);
    }

    public void ShowResult(string result)
    {
        txt_Result.text = result;
    }

    public void ShowCheckUIDResult(string result, Color c)
    {
        txt_checkUidResult.text = result;
        txt_checkUidResult.color = c;
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void Bttn_Checkuid()
	{
        txt_Result.text = string.Empty;

        // "..." marks the check as pending until a callback replaces it.
        txt_checkUidResult.text = "...";
        txt_checkUidResult.color = Color.white;
			
		string edit_uid = input_Uid.text.Trim ();

        string result = PublicFunctions.CheckUun(edit_uid, true);
        if (result != "0")
        {
            ShowResult(result);
            return;
        }

        Player_CheckUun(edit_uid);
	}

    /// <summary>
    /// A failed update leaves the form and the result text unchanged.
    /// </summary>
    public void OnUpdateGuestFailed()
    {
    }

    public void OnUpdateGuest()
    {
        // A result of "00000" opens panel_Forbidan under the transform three levels up and stops
        // there, but only when uimenumain is set.
        if (result_GuestToFormal == "00000" && uimenumain)
        {
            UIMethods.OpenPopUp(uimenumain.panel_Forbidan, transform.parent.parent.parent, false);
            return;
        }

        // "0" means the name was taken between the check and the sign-up.
        if (result_GuestToFormal == "0")
        {
            ShowCheckUIDResult("用户名不可用", Color.red);
            ShowResult("用户名突然不可用了!!!");
            return;
        }

        // Any other result counts as success, and the details stored by Bttn_Sign are persisted.
        PlayerSingleton.SetPlayer_NickName();
        PlayerSingleton.SetPlayer_PSW();
        PlayerSingleton.player_ShowingUserName = PlayerSingleton.GetPlayerShowingName();

        if (uimenumain)
        {
            uimenumain.BttnClick_BackToContinue();
        }

        if (uiplayerprofile)
        {
            uiplayerprofile.CheckIsGuest();
        }

        ShowResult("！！转正成功！！");

        // Hides this panel, so the success text stays on an inactive object.
        gameObject.SetActive(false);
    }

    #region --- check uu interface ---
    public void OnPlayerCheckUid()
    {
        // Only "1" counts as available. Every other reply keeps sign-up disabled.
        if (result_CheckUid == "1")
        {
            ShowCheckUIDResult("用户名可用", Color.green);
            buttonSignUp.interactable = true;
        }
        else
        {
            ShowCheckUIDResult("用户名不可用", Color.red);
            buttonSignUp.interactable = false;
        }
    }
    
    public void OnPlayerCheckUidFailed()
    {
        buttonSignUp.interactable = false;
        ShowCheckUIDResult("失败\n请检查网络", Color.red);
    }
    #endregion

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void OnInputFieldEndEdit()
    {
        // Disabling first means a changed name cannot be submitted on an older approval while the
        // new check is pending.
        buttonSignUp.interactable = false;
        Bttn_Checkuid();
    }
}
