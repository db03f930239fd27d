/// <summary>
/// Pay channel of an order, stored as UserPurchaseDto.paychannel. Coin 3, Diamond 5 and YiJie 7 are
/// the numbers RabbitMQMessageDistributor and RabbitMQConnectTest use; HaoXin, m4399 and IOS take
/// the channel numbers of AccountType (HaoXin, m4399, AppStore).
/// </summary>
public enum PayChannel
{
	Coin = 3,
	Diamond = 5,
	YiJie = 7,
	HaoXin = 11,
	m4399 = 12,
	IOS = 14
}
