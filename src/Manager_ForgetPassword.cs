/*
 * Passes password-reset server replies to the UI panel: Start registers this object as the
 * validation-code listener, and the callbacks forward stored results or failures.
 */
using UnityEngine;

public class Manager_ForgetPassword : ServerConnectManager, ServerConnectInterface_SendValidationCode {
	public UIPanel_ForgetPassword panel;
	// Use this for initialization
	void Start () {
		serverlistener_sendvalidationcode=this;
	}
	
	public void OnSendValidCode(){
		panel.OnSendValidationCodeToRelateEmail(result_SendValidCode);
	}
	
	public void OnSendValidCodeFailed(){
		panel.OnSendValidationCodeToRelateEmailFailed();
	}
	
	public void OnNewPsw(){
		panel.OnConfirmChangeNewPassword(result_NewPsw);
	}
	
	public void OnNewPswFailed(){
	}
	
}
