using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin and diamond counters of the menu header. A gain that a panel leaves in
/// CurrencySingleton.tempAnimCoin / tempAnimDiamond is counted up on CheckOnStart; otherwise the
/// counters follow the balance.
/// </summary>
public class UIPanel_CurrencySt : MonoBehaviour
{
	public Text txt_Coin;
	public Text txt_Diamond;
	public float animDuration = 1f;

	private int fromCoin, toCoin, fromDiamond, toDiamond;
	private int lastCoin = -1, lastDiamond = -1;
	private float timer;
	private bool b_anim;

	void Start()
	{
		CheckOnStart();
	}

	/// <summary>
	/// Counts each currency up from the given value (null: the balance less its waiting gain) by
	/// its waiting gain, which is then cleared. With a coin balance of 500 and tempAnimCoin 80,
	/// CheckOnStart() counts 420 to 500, and CheckOnStart(500, null) counts 500 to 580 (the gain
	/// not yet in the balance).
	/// </summary>
	public void CheckOnStart(int? coin = null, int? diamond = null)
	{
		fromCoin = coin ?? (int)CurrencySingleton.antyScurrency.coin - CurrencySingleton.tempAnimCoin;
		toCoin = fromCoin + CurrencySingleton.tempAnimCoin;
		fromDiamond = diamond ?? (int)CurrencySingleton.antyScurrency.diamond - CurrencySingleton.tempAnimDiamond;
		toDiamond = fromDiamond + CurrencySingleton.tempAnimDiamond;
		CurrencySingleton.tempAnimCoin = 0;
		CurrencySingleton.tempAnimDiamond = 0;
		lastCoin = (int)CurrencySingleton.antyScurrency.coin;
		lastDiamond = (int)CurrencySingleton.antyScurrency.diamond;
		timer = 0;
		b_anim = true;
	}

	void Update()
	{
		if (b_anim)
		{
			timer += Time.deltaTime;
			float t = Mathf.Clamp01(timer / animDuration);
			txt_Coin.text = ((int)Mathf.Lerp(fromCoin, toCoin, t)).ToString();
			txt_Diamond.text = ((int)Mathf.Lerp(fromDiamond, toDiamond, t)).ToString();
			if (t >= 1)
			{
				// The end value stays shown until the balance changes from what it was at the start.
				b_anim = false;
			}
			return;
		}
		if ((int)CurrencySingleton.antyScurrency.coin != lastCoin)
		{
			lastCoin = (int)CurrencySingleton.antyScurrency.coin;
			txt_Coin.text = lastCoin.ToString();
		}
		if ((int)CurrencySingleton.antyScurrency.diamond != lastDiamond)
		{
			lastDiamond = (int)CurrencySingleton.antyScurrency.diamond;
			txt_Diamond.text = lastDiamond.ToString();
		}
	}
}
