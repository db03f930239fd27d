/// <summary>
/// Currency validation callbacks, plus three CostPromissionDiamond outcomes: success, failure and
/// error.
/// </summary>
public interface ServerConnectInterface_CurrencyValidate{
	void OnValidateCurrency();
	void OnValidateCurrencyFailed();
	void OnCostPromissionDiamondSuccess();
	void OnCostPromissionDiamondFailed();
	void OnCostPromissionDiamondError();
}
