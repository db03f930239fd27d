using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up of an arena's tier: the tier of the player's last ranking in that arena (the first tier
/// without one) and the coins each band of the list gets at that tier.
/// </summary>
public class UIItem_ArenaTierInfo : MonoBehaviour
{
	public Image img_TierIcon;
	public Text txt_TierName;
	public Text[] txt_Rewards;

	public void Initial(CC_GameManager gamemanager, JJCType type)
	{
		gameObject.SetActive(true);
		int tier = LastTier(type);
		img_TierIcon.sprite = gamemanager.JJCTier.JJCTiers[tier].tierIcon;
		txt_TierName.text = gamemanager.JJCTier.JJCTiers[tier].formalName;
		int[] coins = gamemanager.JJCTier_To_RewardCoins(type, tier);
		for (int j = 0; coins != null && j < txt_Rewards.Length && j < coins.Length; j++)
		{
			txt_Rewards[j].text = coins[j].ToString();
		}
	}

	int LastTier(JJCType type)
	{
		ServeData_JJCRankingBase last = null;
		if (type == JJCType.JJC1v2)
			last = PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking;
		else if (type == JJCType.JJC2v2)
			last = PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking;
		else if (type == JJCType.JJCBoss)
			last = PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking;
		else if (type == JJCType.JJC1v1)
			last = PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking;
		return last == null ? 0 : (int)last.tierId;
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
