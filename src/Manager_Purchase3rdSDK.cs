/*
 * Runs in-app purchases through a RabbitMQ-backed purchase record store and the payment SDK. At
 * Start it registers itself as the client's write, read and validation callback, restores any
 * saved iOS request and asks for stored purchase records. A purchase request writes a record; when
 * it comes back as Sent it is matched to the pending request by localseq and handed to
 * SDKMain.Pay. A Success record read back, or a validation reply with result 0, is marked Checked,
 * written back, delivered through Manager_PurchaseValidation and reported to tracking, and a
 * matching saved iOS request is deleted.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager_Purchase3rdSDK :CurrencyChangeBase, IWritePurchaseInfo,IReadPurchaseInfo,IPurchaseValidate
{
	private RabbitMQClientManager rabbitMQClientManager;
    private SDKMain sdkmain;
	private Manager_PurchaseValidation manager_purchasevalidation;
	private List<UserPurchaseDto> purchaseinfolist;
	// Use this for initialization
	void Start () 
	{
        manager_purchasevalidation = (Manager_PurchaseValidation)FindObjectOfType(typeof(Manager_PurchaseValidation));
		rabbitMQClientManager = (RabbitMQClientManager)FindObjectOfType(typeof(RabbitMQClientManager));
        sdkmain = (SDKMain)FindObjectOfType(typeof(SDKMain));
		rabbitMQClientManager.iWritePurchaseInfo = this;
		rabbitMQClientManager.iReadPurchaseInfo = this;
		rabbitMQClientManager.iPurchaseValidate = this;
        RabbitMQSingleton.GetPurchaseRequest_IOS();
 
     	rabbitMQClientManager.ReadPurchaseInfo();



	}


	public void PurchaseQualificationRequest(CurrencyShopExchangeBase productbase)
	{
		// The fee is sent in hundredths: costNum 6 becomes 600 unless b_debugCostForSDK keeps the
		// raw value.
		int cost = productbase.costNum;
		if(!PlayerSingleton.b_debugCostForSDK)
		{
			cost = productbase.costNum*100;
		}
		rabbitMQClientManager.WritePurchaseInfo(cost,productbase.uniqueID,productbase.getNum,PlayerSingleton.m_PayChannel);
	}

	public void OnReadPurchaseInfo(List<UserPurchaseDto> purchaseinfolist)
	{
		if(purchaseinfolist!=null)
		if(purchaseinfolist.Count > 0)
		{

            // Only the first Success record is handled per call; the break leaves any later ones
            // for another read.
            for (int i = 0; i < purchaseinfolist.Count; i++)
            {
                if (purchaseinfolist[i].status == (int)RabbitMQStatus.Success)
                {

                    if (purchaseinfolist[i].paychannel == (int)PayChannel.IOS && RabbitMQSingleton.rmqPurchaseRequest_IOS!=null)
                    {
                        if (RabbitMQSingleton.rmqPurchaseRequest_IOS.cbi == purchaseinfolist[i].cbi)
                        {
                            RabbitMQSingleton.rmqPurchaseRequest_IOS = null;
                            RabbitMQSingleton.DeletePurchaseRequest_IOS();
                        }

                    }

                    // The status moves to Checked and is written back before the goods are
                    // delivered and the charge reported.
                    purchaseinfolist[i].status = (int)RabbitMQStatus.Checked;
                    rabbitMQClientManager.WritePurchaseInfo_UpdateStatus(purchaseinfolist[i]);
                    manager_purchasevalidation.DeliverPurchaseResult(purchaseinfolist[i].productid, string.Empty);
                    rabbitMQClientManager.gameManager.trackingManager.OnChargeSuccess(purchaseinfolist[i].cbi);
                    break;
                }
            }
		}
	}


	public void OnWritePurchaseInfo(List<UserPurchaseDto> purchaseinfolist)
	{
		this.purchaseinfolist = purchaseinfolist;

		// Each Sent record replaces the pending request with the same localseq, so the list entry
		// carries the server's fields such as cbi before the SDK payment starts.
		for(int i=0;i<purchaseinfolist.Count;i++)
			if(purchaseinfolist[i].status == (int)RabbitMQStatus.Sent)
			{
				for(int q=0;q<RabbitMQSingleton.rmqPurchaseRequestList.Count;q++)
				{

				if(purchaseinfolist[i].localseq == RabbitMQSingleton.rmqPurchaseRequestList[q].localseq)
					{
						RabbitMQSingleton.rmqPurchaseRequestList[q] = purchaseinfolist[i];

						sdkmain.Pay(purchaseinfolist[i],manager_purchasevalidation);

						// The fee is reported divided by 100.0, e.g. 600 becomes 6.0 CNY, with the
						// pay channel's enum name.
						rabbitMQClientManager.gameManager.trackingManager.OnChargeRequest(purchaseinfolist[i].cbi,
						                                                                  purchaseinfolist[i].productid,
						                                                                  purchaseinfolist[i].fee.Value/100.0,
						                                                                  "CNY",
						                                                                purchaseinfolist[i].purchasenum.Value,
						                                                                 ((PayChannel)(purchaseinfolist[i].paychannel)).ToString()
						                                                                  );

                        break;
					}

				}

			}
	}

	public void OnWritePurchaseInfoFailed()
	{
		// Shows a tip asking the player to retry.
		TipsCenterManager.instance.ShowTips("服务器请求失败，请重试！");
	}

	public void OnPurchaseValideSuccess(PurchaseReturnDto purchaseinfolist)
	{
		 
        if (purchaseinfolist != null)
        {
			// A non-zero result is handled the same as a validation failure.
			if(purchaseinfolist.result == 0)
			{
            // Matches the pending request by localseq and skips one already Checked, so a repeated
            // reply does not deliver twice.
            for (int i = 0; i < RabbitMQSingleton.rmqPurchaseRequestList.Count; i++)
                if (purchaseinfolist.localseq == RabbitMQSingleton.rmqPurchaseRequestList[i].localseq && RabbitMQSingleton.rmqPurchaseRequestList[i].status!=(int)RabbitMQStatus.Checked)
                   {
					   
                       RabbitMQSingleton.rmqPurchaseRequestList[i].status = (int)RabbitMQStatus.Checked;
                       rabbitMQClientManager.WritePurchaseInfo_UpdateStatus(RabbitMQSingleton.rmqPurchaseRequestList[i]);
                       manager_purchasevalidation.DeliverPurchaseResult(RabbitMQSingleton.rmqPurchaseRequestList[i].productid, string.Empty);
                       rabbitMQClientManager.gameManager.trackingManager.OnChargeSuccess(RabbitMQSingleton.rmqPurchaseRequestList[i].cbi);

                        if (RabbitMQSingleton.rmqPurchaseRequestList[i].paychannel == (int)PayChannel.IOS && RabbitMQSingleton.rmqPurchaseRequest_IOS != null)
                        {
                            if (RabbitMQSingleton.rmqPurchaseRequest_IOS.cbi == RabbitMQSingleton.rmqPurchaseRequestList[i].cbi)
                            {
                                RabbitMQSingleton.rmqPurchaseRequest_IOS = null;
                                RabbitMQSingleton.DeletePurchaseRequest_IOS();
                            }

                        }
			
                        // Removal comes last and the loop breaks right after, so no index is read
                        // from the shortened list.
                        RabbitMQSingleton.RemovePurchaseInfoFromList(RabbitMQSingleton.rmqPurchaseRequestList[i]);
                        break;
                    }
			}
			else
			{
				OnPurchaseValideFailed();
			}

        }
	}

	public void OnPurchaseValideFailed()
	{

		manager_purchasevalidation.ValidationFailed();
	}

	public void OnRequestPurchaseValideSuccess()
	{
    }

    public void OnRequestPurchaseValideError()
    {
        // On a validation error, a saved iOS request is sent for validation again with the sandbox
        // flag from PlayerSingleton.
        if (RabbitMQSingleton.rmqPurchaseRequest_IOS != null)
        {
            rabbitMQClientManager.SendIOSPayValidation(PlayerSingleton.b_Sandbox);
        }
    }
}
