/*
 * Drives a two-step password reset: the player requests a validation code for a user name, then
 * submits that code with a new password typed twice. Both requests go through
 * Manager_ForgetPassword, whose replies come back as string codes to
 * OnSendValidationCodeToRelateEmail and OnConfirmChangeNewPassword. The code and password fields
 * stay locked until a send succeeds, and any later message shown through ShowResult locks them
 * again. A 30-second timer read by Update keeps the send button disabled between sends.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using UnityEngine.UI;
public class UIPanel_ForgetPassword : MonoBehaviour {

    public Manager_ForgetPassword manager;
    public InputField input_Uun;
    public InputField input_ValiCode;
    public InputField input_newPsw;
    public InputField input_newPsw2;
    public Text txt_Result;
    public Button button_sendValidcode;
    public GameObject panel_Loading;
    public GameObject panel_ResetPswSuccess;
    public GameObject panel_YouAreFobited;
    public GameObject panel_waiting;
    public Text txt_countdown;
    /// <summary>
    /// Time.time at which the send button unlocks again; 0 means no cooldown is running.
    /// </summary>
    private float timer;
    private void Start()
    {
        Reset();
    }

    private void Reset()
    {
        panel_waiting.SetActive(false);
        input_ValiCode.interactable = false;
        input_newPsw.interactable = false;
        input_newPsw2.interactable = false;
        txt_Result.text = string.Empty;
    }

    void ShowResult(string str, Color c)
    {
        Reset();
        txt_Result.text = str;
        txt_Result.color = c;
    }

    [SkipRename]
    public void BttnClick_SendValidationCode()
    {
        string inputUun = input_Uun.text.Trim();
        string checkResponse = PublicFunctions.CheckUun(inputUun, false);
        if (checkResponse != "0")
        {
            ShowResult(StrUtil.GetText(FileType.Common, checkResponse), Color.red);
            return;
        }
        Reset();
        button_sendValidcode.interactable = false;
        panel_waiting.SetActive(true);
        panel_Loading.SetActive(true);
        // Starts the cooldown; Update re-enables the button once Time.time passes this value.
        timer = Time.time + 30;
        manager.Player_SendValidCode(inputUun);
    }

    private void Update() {
        if (Time.time > timer && timer != 0)
        {
            timer = 0;
            button_sendValidcode.interactable = true;
            panel_waiting.SetActive(false);
        }
        if (timer > Time.time)
        {
            // Shows whole seconds left, truncated: 12.7 seconds remaining displays 12.
            txt_countdown.text = ((int)(timer - Time.time)).ToString();
        }
    }
    public void OnSendValidationCodeToRelateEmail(string result)
    {
        panel_Loading.SetActive(false);
        // Reply codes: 00000 opens the forbidden popup, 001 and 002 are errors, a reply starting
        // with 111 is success, and anything else is shown as a timeout.
        if (result == "00000")
        {
            UIMethods.OpenPopUp(panel_YouAreFobited, this.transform.parent);
        }
        else if (result == "001")
        {
            ShowResult(StrUtil.GetText(FileType.Common, "没有找到关联邮箱，不可重置密码"), Color.red);
        }
        else if (result == "002")
        {
            ShowResult("没有该用户名", Color.red);
        }
        else if (result.Length >= 3 && result.Substring(0, 3) == "111")
        {
            // For a reply of 111 followed by an address, the first three characters are dropped
            // and the rest is appended to the success text.
            string email = result.Remove(0, 3);
            ShowResult(StrUtil.GetText(FileType.Common, "发送成功，请到邮箱查询验证码") + email, Color.black);
            input_ValiCode.interactable = true;
            input_newPsw.interactable = true;
            input_newPsw2.interactable = true;
        }
        else
        {
            ShowResult(StrUtil.GetText(FileType.Common, "发送超时，请重试"), Color.red);
        }
    }
    public void OnSendValidationCodeToRelateEmailFailed()
    {
        ShowResult(StrUtil.GetText(FileType.Common, "发送超时，请重试"), Color.red);
    }

    /// <summary>
    /// 确认重设定密码
    /// </summary>
    [SkipRename]
    public void BttnClick_ConfirmNewPsw()
    {
        string nickname = input_Uun.text.Trim();
        string newPsw = input_newPsw.text.Trim();
        string newPsw2 = input_newPsw2.text.Trim();
        string validationCode = input_ValiCode.text.Trim();
        
        // Checks run in a fixed order and stop at the first failure: code present and numeric,
        // both passwords equal, user name, then password rules.
        if (string.IsNullOrEmpty(validationCode) || !PublicFunctions.IsDigit(validationCode))
        {
            ShowResult(StrUtil.GetText(FileType.Common, "请正确填写验证码"), Color.red);
            return;
        }

        if (newPsw != newPsw2)
        {
            ShowResult(StrUtil.GetText(FileType.Common, "密码不一致"), Color.red);
            return;
        }

        string checkResponse = PublicFunctions.CheckUun(nickname, false);
        if (checkResponse != "0")
        {
            ShowResult(checkResponse, Color.red);
            return;
        }

        string checkPsw = PublicFunctions.CheckPassword(newPsw);
        if (checkPsw != "0")
        {
            ShowResult(checkPsw, Color.red);
            return;
        }

        panel_Loading.SetActive(true);
        PlayerSingleton.player_NickName = nickname;
        // Only the value IOHelper.GetMd532 returns is sent, not the typed text; the user name was
        // stored in PlayerSingleton just before.
        newPsw = IOHelper.GetMd532(newPsw);
        manager.Player_NewPsw(newPsw, validationCode);
    }
    
    public void OnConfirmChangeNewPassword(string result)
    {
        panel_Loading.SetActive(false);
        if (result == "00000")
        {
            UIMethods.OpenPopUp(panel_YouAreFobited, this.transform.parent);
        }
        else if (result == "000")
        {
            ShowResult(StrUtil.GetText(FileType.Common, "验证码错误"), Color.red);
        }
        else if (result == "001")
        {
            ShowResult(StrUtil.GetText(FileType.Common, "验证码过期"), Color.red);
        }
        else
        {
            // Any reply other than the three codes above counts as success; the reply itself is
            // stored as the player's password, then this popup closes.
            PlayerSingleton.player_PSW = result;
            UIMethods.OpenPopUp(panel_ResetPswSuccess, this.transform.parent);
            this.GetComponent<Popup>().Close();
        }        
    }

   
}
