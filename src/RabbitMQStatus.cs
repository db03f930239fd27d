/// <summary>
/// Status of an order (UserPurchaseDto.status): written and Sent back by the server, Success once
/// paid, Checked once delivered here.
/// </summary>
public enum RabbitMQStatus
{
	Sent = 0,
	Success = 1,
	Checked = 2
}
