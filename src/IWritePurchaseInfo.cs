/*
 * One callback that receives the purchase list as UserPurchaseDto items.
 */
using System.Collections.Generic;

public interface IWritePurchaseInfo{
	void OnWritePurchaseInfo(List<UserPurchaseDto> purchaseinfolist);
}
