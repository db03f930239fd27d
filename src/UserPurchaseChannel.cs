/// <summary>
/// Pay channels as the int UserPurchaseDto.paychannel is compared with. DIAMOND is the channel
/// that diamond spending is written under; WECHAT and ALIPAY are channels of their own.
/// </summary>
public static class UserPurchaseChannel
{
	public const int DIAMOND = (int)PayChannel.Diamond;
	public const int WECHAT = 1;
	public const int ALIPAY = 2;
}
