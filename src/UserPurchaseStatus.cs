/// <summary>
/// Order status as the int UserPurchaseDto.status is compared with; the same field holds
/// RabbitMQStatus.
/// </summary>
public static class UserPurchaseStatus
{
	public const int SUCCESS = (int)RabbitMQStatus.Success;
}
