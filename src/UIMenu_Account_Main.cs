using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HTTP login screen: ServeMain_InnerTest reports here what the account server answered (notices,
/// connection, login, guest login and sign-up results); signPanel is the sign-up form.
/// </summary>
public class UIMenu_Account_Main : MonoBehaviour
{
	public Text txt_Result;
	public Text txt_Warning;
	public GameObject panel_Loading;
	public GameObject panel_Disconnected;
	public GameObject panel_PublicMessage;
	public GameObject panel_ImportantMessage;
	public GameObject panel_Forbidan;
	public UIPanel_GuestToFormal signPanel;
	public GameObject tips_GuestToFormal;

	[HideInInspector]
	public float asyncprogress;

	void Awake()
	{
		PlayerSingleton.GetPlayerNameInfo();
	}

	public void ShowResult(string str)
	{
		txt_Result.text = str;
	}

	public void ShowWarning(string str)
	{
		panel_Loading.SetActive(false);
		txt_Warning.text = str;
	}

	public void ServerConnected()
	{
		panel_Disconnected.SetActive(false);
	}

	public void ServerDisconnect()
	{
		panel_Loading.SetActive(false);
		panel_Disconnected.SetActive(true);
	}

	/// <summary>
	/// The notice panels read their message from SystemMessageSingleton when they come up.
	/// </summary>
	public void ShowPublicMessage_Email()
	{
		panel_PublicMessage.SetActive(true);
	}

	public void ShowPublicMessage_Important()
	{
		panel_ImportantMessage.SetActive(true);
	}

	public void ShowForbitPanel()
	{
		panel_Loading.SetActive(false);
		UIMethods.OpenPopUp(panel_Forbidan, transform, false);
	}

	public void Show_OnPlayerLogin()
	{
		txt_Warning.text = string.Empty;
		panel_Loading.SetActive(true);
	}

	public void Show_OnPlayerLoginNotAvailableUID(string str)
	{
		ShowWarning(str);
	}

	public void Show_OnPlayerSignup()
	{
		signPanel.gameObject.SetActive(false);
		ShowResult(StrUtil.GetText(FileType.Common, "注册成功"));
		panel_Loading.SetActive(true);
	}

	public void Show_OnPlayerSignupFailed()
	{
		signPanel.ShowResult(StrUtil.GetText(FileType.Common, "注册失败，请检查网络重试"));
	}

	public void Show_OnRegisterLimitation()
	{
		ShowWarning(StrUtil.GetText(FileType.Common, "该设备注册数量已达上限"));
	}

	/// <summary>
	/// "1" means the name is free.
	/// </summary>
	public void Show_OnPlayerCheckUid(string result)
	{
		if (result == "1")
		{
			signPanel.ShowCheckUIDResult(StrUtil.GetText(FileType.Common, "用户名可用"), Color.green);
			signPanel.buttonSignUp.interactable = true;
		}
		else
		{
			signPanel.ShowCheckUIDResult(StrUtil.GetText(FileType.Common, "用户名不可用"), Color.red);
			signPanel.buttonSignUp.interactable = false;
		}
	}

	public void Show_OnPlayerCheckUidFailed()
	{
		signPanel.buttonSignUp.interactable = false;
		signPanel.ShowCheckUIDResult(StrUtil.GetText(FileType.Common, "失败\n请检查网络"), Color.red);
	}

	/// <summary>
	/// Back from the sign-up form to the login screen.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void BttnClick_BackToContinue()
	{
		signPanel.gameObject.SetActive(false);
		tips_GuestToFormal.SetActive(false);
	}
}
