// Stands in for the payment SDK (the channel SDKs that HaoXinMain, m4399Main and YiJieMain wrap
// cannot be had): an order is never paid, the purchase is reported failed through the validation
// manager the caller hands over, and sign-in and account switching are refused.
using UnityEngine;

/// <summary>
/// The payment SDK of the pay channel List_Top picked.
/// </summary>
public class SDKMain : MonoBehaviour {

	protected bool b_debugMessage;

	public void InitialSDK (bool debugmessage) {
		b_debugMessage = debugmessage;
	}

	public void Login () {
		Debug.Log ("SDK: sign-in refused");
	}

	public void SwitchAccount () {
		Debug.Log ("SDK: sign-in refused");
	}

	public void Pay (UserPurchaseDto purchase, Manager_PurchaseValidation validation = null) {
		if (b_debugMessage) {
			Debug.Log ("SDK: order " + purchase.cbi + " (" + purchase.productid + ") not paid");
		}
		if (validation) {
			validation.ValidationFailed ();
		}
	}
}
