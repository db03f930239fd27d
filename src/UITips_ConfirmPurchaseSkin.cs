using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// "Buy this skin?" The price is the diamond cost of the skin's rarity. Confirming spends the
/// diamonds with this tip as the listener; once paid, the skin is unlocked and written
/// (WriteSkinInfo), as a skin unlocked from fragments is, and the panel that opened the tip (the
/// hero list, the room's hero picker or the shop's hero skin page) is refreshed.
/// </summary>
public class UITips_ConfirmPurchaseSkin : CurrencyChangeBase
{
	public Text txt_Name;
	public Text txt_Cost;
	public Image img_Icon;

	private CC_GameManager gamemanager;
	private UIPanel_AllCharacterList m_heroList;
	private UIPanel_GO_SelectHero m_selectHero;
	private int m_outlookId;
	private int m_cost;
	private string m_name;

	/// <summary>
	/// outlookid carries its hero in the hundreds (1203 is a skin of hero 12).
	/// </summary>
	public void Initial(CC_GameManager gamemanager, int outlookid, UIPanel_AllCharacterList herolist, UIPanel_GO_SelectHero selecthero = null)
	{
		this.gamemanager = gamemanager;
		m_heroList = herolist;
		m_selectHero = selecthero;
		m_outlookId = outlookid;

		int listIndex = gamemanager.CharacterIndex_To_ListIndex(outlookid / 100);
		int outlookListIndex = gamemanager.OutlookIndex_To_ListIndex(outlookid / 100, outlookid);
		OutlookBase outlook = gamemanager.characters[listIndex]._characterOutlook[outlookListIndex];
		m_cost = gamemanager.outlooklists[gamemanager.OutlookRarity_To_ListIndex(outlook.outlookRarity)].unlockCost.diamondCost;
		m_name = StrUtil.GetText(FileType.HeroIntro, outlook.FormalName);

		txt_Name.text = m_name;
		img_Icon.sprite = outlook.Avatar;
		txt_Cost.text = m_cost.ToString();
		txt_Cost.color = CurrencySingleton.ColorIfEnoughDiamond(m_cost);
	}

	[SkipRename]
	public void BttnClick_Confirm()
	{
		if (!CurrencySingleton.IfEnoughDiamond(m_cost))
		{
			TipsCenterManager.instance.ShowTips(StrUtil.GetText(FileType.Common, "钻石不足"));
			return;
		}
		// Without RabbitMQ the diamonds are taken locally, as the random skin shop does.
		if (ServerSingleton.b_useRabbitMQ)
		{
			gamemanager.rabbitmqclientmanager.WritePurchaseInfo_Currency(this, m_cost, 1, GameProductId.Purchase_Skin_.ToString() + m_outlookId.ToString(), PayChannel.Diamond);
		}
		else
		{
			CurrencySingleton.antyScurrency.diamond -= m_cost;
			OnWritePurchaseInfo_DiamondCoin_Success();
		}
	}

	[SkipRename]
	public void BttnClick_Close()
	{
		GetComponent<Popup>().Close();
	}

	public override void OnWritePurchaseInfo_DiamondCoin_Success()
	{
		int arrayIndex = gamemanager.OutlookIndex_To_ArrayListIndex(m_outlookId);
		AntiCurrentOutlookInfo skin = PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayIndex];
		skin.lkd = 1;
		skin.clvl = 0;
		gamemanager.trackingManager.CustomEvent_SkinNum(m_name);
		gamemanager.rabbitmqclientmanager.WriteSkinInfo((int)skin.ID, (int)skin.lkd, (int)skin.clvl, (int)skin.cbtln, (int)skin.cfgm);
		AchievementSingleton.Check_Achievement_51_to_55(gamemanager);

		if (m_heroList)
		{
			m_heroList.ForceRefresh();
			m_heroList.SelectAnOutlook(m_outlookId, true);
		}
		if (m_selectHero)
		{
			m_selectHero.ShowHeroModel(m_outlookId / 100);
		}
		UIPanel_HeroSkinShop skinShop = (UIPanel_HeroSkinShop)FindObjectOfType(typeof(UIPanel_HeroSkinShop));
		if (skinShop)
			skinShop.RefreshHeroOutlook();
		GetComponent<Popup>().Close();
	}

	public override void OnWritePurchaseInfo_DiamondCoin_Failed()
	{
		TipsCenterManager.instance.ShowTips(StrUtil.GetText(FileType.Common, "钻石不足"));
		GetComponent<Popup>().Close();
	}
}
