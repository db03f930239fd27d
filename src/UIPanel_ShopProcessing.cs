/*
 * Drives the overlays shown during an in-app purchase: purchasing, cancelled, validating,
 * validation failed, no result, timed out and third-party login. Each state callback hides the
 * other state panels and shows its own. Reset hides them all but leaves delivery popups and the
 * not-supported tip as they are. Delivery callbacks clear the overlays, open a result popup under
 * the parent transform, initialize it and refresh the currency shop's charge display. A
 * three-second deadline checked in Update turns a still-open third-party login panel into its
 * failure panel.
 */
using Beebyte.Obfuscator;
using UnityEngine;

public class UIPanel_ShopProcessing : MonoBehaviour
{
	public Manager_PurchaseValidation manager;

	public Manager_Purchase3rdSDK manager_3rdsdk;

	public UIPanel_CurrencyShop panel_currencyshop;

	public GameObject panel_PurchaseDeliver_Diamond;

	public GameObject panel_PurchaseDeliver_Promotion;

	public GameObject panel_PurchaseDeliver_Skin;

	public GameObject panel_Purchasing;

	public GameObject panel_PurchaseCancel;

	public GameObject panel_Validating;

	public GameObject panel_ValidationFailed;

	public GameObject panel_ValidationNoResult;

	public GameObject panel_ValidationOverTime;

	public GameObject panel_notEnoughDiamond;

	public GameObject panel_LoginThirdSdk;

	public GameObject panel_LoginThirdSdkFailed;

	public GameObject tips_NotSupportIAP;

	public UIPanel_CurrencySt panel_currency;

	/// <summary>
	/// Holds the Time.time deadline for the login panel; 0 means no deadline is armed.
	/// </summary>
	private float timer;

	private void Start()
	{
		Reset();
	}

	public void OnStartValidation()
	{
		panel_Purchasing.SetActive(false);
		panel_Validating.SetActive(true);
		panel_PurchaseCancel.SetActive(false);
		panel_ValidationOverTime.SetActive(false);
		panel_ValidationFailed.SetActive(false);
		panel_ValidationNoResult.SetActive(false);
		tips_NotSupportIAP.SetActive(false);
	}

	public void OnValidationSuccess()
	{
		panel_Validating.SetActive(false);
		panel_ValidationOverTime.SetActive(false);
		panel_Purchasing.SetActive(false);
		panel_PurchaseCancel.SetActive(false);
		panel_ValidationFailed.SetActive(true);
		panel_ValidationNoResult.SetActive(false);
	}

	public void OnValidationFailed()
	{
		panel_Purchasing.SetActive(false);
		panel_PurchaseCancel.SetActive(false);
		panel_Validating.SetActive(false);
		panel_ValidationOverTime.SetActive(false);
		panel_ValidationFailed.SetActive(true);
		panel_ValidationNoResult.SetActive(false);
	}

	public void OnValidationNoResult()
	{
		panel_Purchasing.SetActive(false);
		panel_PurchaseCancel.SetActive(false);
		panel_Validating.SetActive(false);
		panel_ValidationOverTime.SetActive(false);
		panel_ValidationFailed.SetActive(false);
		panel_ValidationNoResult.SetActive(true);
	}

	public void OnValidationOverTime()
	{
		panel_Purchasing.SetActive(false);
		panel_PurchaseCancel.SetActive(false);
		panel_ValidationFailed.SetActive(false);
		panel_ValidationNoResult.SetActive(false);
		panel_Validating.SetActive(false);
		panel_ValidationOverTime.SetActive(true);
	}

	/// <summary>
	/// Unlike the state callbacks, Reset also closes both third-party login panels.
	/// </summary>
	public void Reset()
	{
		panel_Purchasing.SetActive(false);
		panel_PurchaseCancel.SetActive(false);
		panel_Validating.SetActive(false);
		panel_ValidationOverTime.SetActive(false);
		panel_ValidationFailed.SetActive(false);
		panel_ValidationNoResult.SetActive(false);
		panel_LoginThirdSdkFailed.SetActive(false);
		panel_LoginThirdSdk.SetActive(false);
	}

	public void OnDeliverPurchaseResult_Diamond(int result)
	{
		Reset();
		UIMethods.OpenPopUp(panel_PurchaseDeliver_Diamond, base.transform.parent).GetComponent<UIMsg_Purchase>().Initial(true, result, panel_currency);
		panel_currencyshop.RefreshNewYearCharge();
	}

	public void OnDeliverPurchaseResult_Promotion(string productid, string secondaryid)
	{
		Reset();
		UIMethods.OpenPopUp(panel_PurchaseDeliver_Promotion, base.transform.parent).GetComponent<UIMsg_PurchasePromotion>().Initial(manager.gameManager, productid, secondaryid);
		panel_currencyshop.RefreshNewYearCharge();
	}

	public void OnDeliverPurchaseResult_Skin(string productid, string secondryid)
	{
		Reset();
		// secondryid must be an integer string, since int.Parse throws on anything else, and by
		// then Reset has already closed the overlays.
		UIMethods.OpenPopUp(panel_PurchaseDeliver_Skin, base.transform.parent).GetComponent<UIMsg_PurchaseSkin>().Initial(manager.gameManager, 100, int.Parse(secondryid), DropType.HERO_OUTLOOK);
		panel_currencyshop.RefreshNewYearCharge();
	}

	public void OnPurchaseFailed()
	{
		panel_Purchasing.SetActive(false);
		panel_Validating.SetActive(false);
		panel_PurchaseCancel.SetActive(true);
		panel_ValidationOverTime.SetActive(false);
		panel_ValidationFailed.SetActive(false);
		panel_ValidationNoResult.SetActive(false);
	}

	[SkipRename]
	public void BttnClick_ReloginSDK()
	{
	}

	[SkipRename]
	public void BttnClick_CloseLoginSDK()
	{
		ShowHideYiLogin(show: false);
	}

	/// <summary>
	/// Showing arms a deadline three seconds ahead and hiding disarms it. Either way, the
	/// purchasing and login-failed panels are hidden first.
	/// </summary>
	public void ShowHideYiLogin(bool show)
	{
		panel_Purchasing.SetActive(false);
		panel_LoginThirdSdkFailed.SetActive(false);
		panel_LoginThirdSdk.SetActive(show);
		if (show)
		{
			timer = Time.time + 3f;
		}
		else
		{
			timer = 0f;
		}
	}

	private void Update()
	{
		// Fires once per armed deadline because the timer is zeroed before the check. The failure
		// panel appears only if the login panel is still open, e.g. shown at 10.0s and still open
		// at 13.01s.
		if (Time.time > timer && timer != 0f)
		{
			timer = 0f;
			if (panel_LoginThirdSdk.activeSelf)
			{
				panel_LoginThirdSdkFailed.SetActive(true);
			}
		}
	}

	[SkipRename]
	public void BttnClick_ClosePurchaseCancel()
	{
		panel_PurchaseCancel.SetActive(false);
	}

	[SkipRename]
	public void BttnClick_CloseValidationFailed()
	{
		panel_ValidationFailed.SetActive(false);
	}

	[SkipRename]
	public void BttnClick_CloseValidationNoResult()
	{
		panel_ValidationNoResult.SetActive(false);
	}

	[SkipRename]
	public void BttnClick_CloseValidationOverTime()
	{
		panel_ValidationOverTime.SetActive(false);
	}

	[SkipRename]
	public void BttnClick_Purchase()
	{
		// With IAP disabled, only the tip is shown and b_InPurchasing stays unset.
		if (!GamePlaySingleton.enableIAP)
		{
			tips_NotSupportIAP.SetActive(true);
			return;
		}
		// Platform none returns without setting the flag. iOS also shows the purchasing panel, and
		// any other platform falls through to just set the flag.
		switch (PlayerSingleton.player_Platform)
		{
		case PlayerPlatform.none:
			return;
		case PlayerPlatform.ios:
			panel_Purchasing.SetActive(true);
			break;
		}
		CurrencySingleton.b_InPurchasing = true;
	}

	[SkipRename]
	public void BttnClick_PurchaseAndroid(int index)
	{
		if (!GamePlaySingleton.enableIAP)
		{
			tips_NotSupportIAP.SetActive(true);
		}
		else if (ServerSingleton.b_useRabbitMQ && PlayerSingleton.player_Platform == PlayerPlatform.android)
		{
			// Reached only when RabbitMQ is in use and the player is on Android. index selects
			// from currencyShopProducts and must be in range.
			manager_3rdsdk.PurchaseQualificationRequest(manager.gameManager.currencyShopProducts[index]);
		}
	}

	[SkipRename]
	public void BttnClick_CloseNotSupportIAP()
	{
		tips_NotSupportIAP.SetActive(false);
	}
}
