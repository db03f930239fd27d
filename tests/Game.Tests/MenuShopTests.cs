using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Shop jobs of the main menu (55-64): the shop window opened from the menu's shop button.
[Collection("Engine")]
public class MenuShopTests
{
	static UIPanel_ShopMain OpenShop(int coin, int diamond)
	{
		MenuFixture.Login(coin, diamond);
		Assert.Equal("", EngineHost.Command("click UIButton_Shop"));
		EngineHost.Step(2);
		return GameFixture.Find<UIPanel_ShopMain>();
	}

	/// <summary>The spend a confirm tip sends, answered as the server does when the balance covers it.</summary>
	static JObject ConfirmAndPay()
	{
		GameFixture.Find<UITips_ConfirmCost>().BttnClick_Confirm();
		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		JObject order = (JObject)((JArray)MenuFixture.Content(spend))[0];
		order["status"] = 2;
		MenuFixture.Answer(spend, new JArray(order));
		return order;
	}

	// The random card shop makes a new list of cards (one per slot, no card twice) and saves it; buying a hero
	// card pays its coin price, adds the card to the hero and saves hero and shop.
	[Fact]
	public void RandomShop_NewListAndBuyACard()
	{
		OpenShop(1000, 0);
		UIPanel_RandomShop shop = GameFixture.Find<UIPanel_RandomShop>();
		Assert.NotNull(shop);
		var products = CurrencySingleton.antiRandomProducts.randomProduct;
		Assert.Equal(GameFixture.Gm.randomshop.productsInfoInShop.Length, products.Count);
		Assert.Equal(products.Count, products.Select(p => (int)p.productID).Distinct().Count());
		Assert.NotNull(MenuFixture.Pending("WriteUserShopInfo"));
		Assert.Equal("10", shop.txt_CostForceRefresh.text);

		int slot = products.FindIndex(p => p.productType == DropType.HERO);
		int heroid = products[slot].productID;
		shop.BttnClick_OpenACard(shop.items[slot]);
		UIPop_RandomShopPurchase card = GameFixture.Find<UIPop_RandomShopPurchase>();
		Assert.Equal("x5", card.txt_MaxNum.text);
		card.BttnClick_Purchase_1();
		JObject order = ConfirmAndPay();
		Assert.Equal("Purchase_Card_" + heroid, (string)order["productid"]);
		Assert.Equal(1000 - (int)order["fee"], (int)CurrencySingleton.antyScurrency.coin);

		AntiCurrentInfo hero = PlayerGameDataSingleton.antiplayergamedata_hero.Single(h => h.id == heroid);
		Assert.Equal(1, (int)hero.cfgm);
		JObject write = (JObject)((JArray)MenuFixture.Content(MenuFixture.Pending("WriteHeroInfo")))[0];
		Assert.Equal(heroid, (int)write["heroid"]);
		Assert.Equal(1, (int)write["cfgm"]);
		Assert.Equal(1, (int)products[slot].productPurchasedNum);
		Assert.Contains("\"productPurchasedNum\":1", (string)MenuFixture.Content(MenuFixture.Pending("WriteUserShopInfo"))[0]["content"]);
		Assert.Equal("x4", card.txt_MaxNum.text);
	}

	// A paid refresh costs 10 diamonds more each time; once paid, the shop has a new, unbought list, saved.
	[Fact]
	public void RandomShop_PaidRefresh()
	{
		OpenShop(0, 100);
		UIPanel_RandomShop shop = GameFixture.Find<UIPanel_RandomShop>();
		CurrencySingleton.antiRandomProducts.randomProduct[1].productPurchasedNum = 5;
		RMQMessageDtoReq first = MenuFixture.Pending("WriteUserShopInfo");

		shop.BttnClick_ForceRefreshShop();
		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		JObject order = (JObject)((JArray)MenuFixture.Content(spend))[0];
		Assert.Equal("RefreshRandomShop_Card", (string)order["productid"]);
		Assert.Equal(10, (int)order["fee"]);
		Assert.Equal((int)PayChannel.Diamond, (int)order["paychannel"]);
		MenuFixture.Answer(spend);

		Assert.Equal(90, (int)CurrencySingleton.antyScurrency.diamond);
		Assert.Equal(1, (int)CurrencySingleton.antiRandomProducts.rfhnum);
		Assert.Equal("20", shop.txt_CostForceRefresh.text);
		Assert.All(CurrencySingleton.antiRandomProducts.randomProduct, p => Assert.Equal(0, (int)p.productPurchasedNum));
		Assert.NotEqual(first.sequence, MenuFixture.Pending("WriteUserShopInfo").sequence);
	}

	// Coins bought with diamonds: the diamond spend, once paid, sends the coin gain with its reason, and the
	// server's record of it becomes the balance.
	[Fact]
	public void CurrencyShop_CoinsForDiamonds()
	{
		OpenShop(0, 200).BttnClick_OpenCurrencyShop();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_CurrencyShop>().BttnClick_PurchaseCoin(6);
		UITips_ConfirmPurchaseCoin tip = GameFixture.Find<UITips_ConfirmPurchaseCoin>();
		Assert.Equal("1000", tip.txt_GetNum.text);
		Assert.Equal("10", tip.txt_Cost.text);
		tip.BttnClick_Confirm();

		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		JObject order = (JObject)((JArray)MenuFixture.Content(spend))[0];
		Assert.Equal("PurchaseCoin", (string)order["productid"]);
		Assert.Equal(10, (int)order["fee"]);
		Assert.Equal((int)PayChannel.Diamond, (int)order["paychannel"]);
		MenuFixture.Answer(spend);
		Assert.Equal(190, (int)CurrencySingleton.antyScurrency.diamond);

		RMQMessageDtoReq gain = MenuFixture.Pending("UpdateBaseInfo");
		JToken content = MenuFixture.Content(gain);
		Assert.Equal(1000, (int)content["baseinfo"]["coin"]);
		Assert.Equal("钻石兑换", (string)content["reason"]);
		MenuFixture.Answer(gain, JObject.FromObject(new ReadUserBaseInfoDto() { uid = MenuFixture.Uid, nickname = "tester", diamond = 190, coin = 1000, aid = 100101 }));
		Assert.Equal(1000, (int)CurrencySingleton.antyScurrency.coin);
		Assert.Null(GameFixture.Find<UITips_ConfirmPurchaseCoin>());
	}

	// An egg (here the sign-in window's egg reward, opened as it opens it) draws its cards on this device:
	// each hero, weapon or skin card adds its fragments and is written, coins and diamonds are sent as one gain.
	[Fact]
	public void Egg_DrawnCardsAreAddedAndWritten()
	{
		MenuFixture.Login();
		UIPanel_SignUp signIn = GameFixture.Find<UIPanel_SignUp>();
		RabbitMQSingleton.rmqMessageRequestList.Clear();
		UIMethods.OpenPopUp(signIn.panel_OpenEgg, signIn.transform.parent, false).GetComponent<UIPanel_ChestDrop>().ChestSpawnerID = 100;
		EngineHost.Step(1);

		UIPanel_ChestDrop egg = GameFixture.Find<UIPanel_ChestDrop>();
		Assert.Contains(egg.getCards, c => c._dropType == DropType.HERO);
		foreach (Drops card in egg.getCards.Where(c => c._dropType == DropType.HERO))
		{
			int got = egg.getCards.Where(c => c._uniqueIndex == card._uniqueIndex).Sum(c => c.m_dropNum);
			Assert.Equal(got, (int)PlayerGameDataSingleton.antiplayergamedata_hero.Single(h => h.id == card._uniqueIndex).cfgm);
			Assert.Contains(RabbitMQSingleton.rmqMessageRequestList, r => r.action == "WriteHeroInfo" && (int)MenuFixture.Content(r)[0]["heroid"] == card._uniqueIndex);
		}
		foreach (Drops card in egg.getCards.Where(c => c._dropType == DropType.WEAPON))
			Assert.Contains(RabbitMQSingleton.rmqMessageRequestList, r => r.action == "WriteWeaponInfo" && (int)MenuFixture.Content(r)[0]["weaponid"] == card._uniqueIndex);
		int coins = egg.getCards.Where(c => c._dropType == DropType.COIN).Sum(c => c.m_dropNum);
		RMQMessageDtoReq gain = MenuFixture.Pending("UpdateBaseInfo");
		if (coins > 0)
			Assert.Equal(coins, (int)MenuFixture.Content(gain)["baseinfo"]["coin"]);
		else
			Assert.Null(gain);
	}

	// Once an egg's cards have each been shown, the draw's summary shows them all.
	[Fact]
	public void Egg_SummaryShowsAfterTheCards()
	{
		MenuFixture.Login();
		UIPanel_SignUp signIn = GameFixture.Find<UIPanel_SignUp>();
		UIMethods.OpenPopUp(signIn.panel_OpenEgg, signIn.transform.parent, false).GetComponent<UIPanel_ChestDrop>().ChestSpawnerID = 100;
		EngineHost.Step(1);
		UIPanel_ChestDrop egg = GameFixture.Find<UIPanel_ChestDrop>();
		int cards = egg.getCards.Count;
		EngineHost.Step(30 * (cards + 3));

		Assert.True(egg.panel_Summary.background.activeInHierarchy);
		Assert.Equal(cards, egg.panel_Summary.GetComponentsInChildren<UIPanel_ShowSummaryACard>().Length);
	}

	// A skin bought in the hero skin shop shows as owned there (no lock, no price) once paid.
	[Fact]
	public void HeroSkinShop_BoughtSkinShowsOwned()
	{
		OpenShop(0, 100).BttnClick_OpenHeroSkinShop(1001);
		EngineHost.Step(1);
		UIPanel_HeroSkinShop shop = GameFixture.Find<UIPanel_HeroSkinShop>();
		shop.ChangeHeroOutlook(Object.FindObjectsOfType<UIItem_HeroSkinShop_HeroSkin>().Single(k => k.skinId == 100102));
		shop.BttnClick_PurchaseOutlook();
		GameFixture.Find<UITips_ConfirmPurchaseSkin>().BttnClick_Confirm();
		MenuFixture.Answer(MenuFixture.Pending("WriteUserPurchaseInternalInfo"));
		EngineHost.Step(1);

		Assert.Equal(40, (int)CurrencySingleton.antyScurrency.diamond);
		Assert.False(shop.panel_LockedOutlook.activeSelf);
		Assert.False(Object.FindObjectsOfType<UIItem_HeroSkinShop_HeroSkin>().Single(k => k.skinId == 100102).panel_purchase.activeSelf);
	}

	// Real money: buying diamonds writes an order (price in cents) for the server; when the server has taken
	// it, the payment SDK is asked to pay, and as nothing is paid the player sees the validation failure and gets no
	// diamonds.
	[Fact]
	public void CurrencyShop_UnpaidOrderDeliversNothing()
	{
		OpenShop(0, 5).BttnClick_OpenCurrencyShop();
		EngineHost.Step(1);
		UIPanel_ShopProcessing processing = GameFixture.Find<UIPanel_ShopProcessing>();
		processing.BttnClick_PurchaseAndroid(0);

		RMQMessageDtoReq write = MenuFixture.Pending("WriteUserPurchaseInfo");
		JObject order = (JObject)((JArray)MenuFixture.Content(write))[0];
		Assert.Equal("diamond_60", (string)order["productid"]);
		Assert.Equal(600, (int)order["fee"]);
		Assert.Equal(60, (int)order["purchasenum"]);
		Assert.Equal((int)RabbitMQStatus.Sent, (int)order["status"]);

		order["cbi"] = MenuFixture.Uid + "-" + order["localseq"];
		MenuFixture.Answer(write, new JArray(order));
		Assert.True(processing.panel_ValidationFailed.activeSelf);
		EngineHost.Step(2);
		Assert.Equal(5, (int)CurrencySingleton.antyScurrency.diamond);
		Assert.Null(MenuFixture.Pending("UpdateBaseInfo"));
	}

	// An order the server has seen paid while the game was closed is found as the menu opens: it is marked
	// checked and written back, once; an order still waiting for payment is left alone.
	[Fact]
	public void PaidOrderFoundAtStart_IsMarkedCheckedAndWrittenBack()
	{
		MenuFixture.Login();
		RMQMessageDtoReq read = MenuFixture.Pending("ReadUserPurchaseInfo");
		MenuFixture.Answer(read, JArray.FromObject(new[] {
			new UserPurchaseDto() { uid = MenuFixture.Uid, localseq = 1, cbi = MenuFixture.Uid + "-1", productid = "diamond_60", fee = 600, purchasenum = 60, status = (int)RabbitMQStatus.Sent },
			new UserPurchaseDto() { uid = MenuFixture.Uid, localseq = 2, cbi = MenuFixture.Uid + "-2", productid = "diamond_60", fee = 600, purchasenum = 60, status = (int)RabbitMQStatus.Success } }));
		JArray written = (JArray)MenuFixture.Content(MenuFixture.Pending("WriteUserPurchaseInfo"));
		Assert.Single(written);
		Assert.Equal(2, (int)written[0]["localseq"]);
		Assert.Equal((int)RabbitMQStatus.Checked, (int)written[0]["status"]);
	}

	// The random skin shop offers one skin of each rarity and saves its list; buying one pays its diamond
	// price, the hero wears it (written), the shop marks it bought (saved); a bought skin only shows its details.
	[Fact]
	public void RandomSkinShop_BuyASkin()
	{
		OpenShop(0, 100);
		UIPanel_RandomSkinShop shop = GameFixture.Find<UIPanel_RandomSkinShop>();
		Assert.Equal(new[] { 100102, 100202, 100302 }, CurrencySingleton.antiRandomSkinProducts.randomProduct.Select(p => (int)p.productID));
		Assert.Contains(RabbitMQSingleton.rmqMessageRequestList, r => r.action == "WriteUserShopInfo" && (int)MenuFixture.Content(r)[0]["shoptype"] == 2);

		shop.BttnClick_PurchaseSkinPromotion(10);
		shop.BttnClick_ConfirmPurchaseSkinPromotion();
		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		JObject order = (JObject)((JArray)MenuFixture.Content(spend))[0];
		Assert.Equal("Purchase_Skin_100102", (string)order["productid"]);
		Assert.Equal(GameFixture.Gm.currencyShopProducts[10].costNum, (int)order["fee"]);
		MenuFixture.Answer(spend);

		Assert.Equal(100 - (int)order["fee"], (int)CurrencySingleton.antyScurrency.diamond);
		Assert.True(CurrencySingleton.antiRandomSkinProducts.randomProduct[0].b_purchased);
		Assert.Equal(100102, (int)MenuFixture.Content(MenuFixture.Pending("WriteHeroInfo"))[0]["colkidx"]);
		Assert.Contains("\"b_purchased\":true", (string)MenuFixture.Content(MenuFixture.Pending("WriteUserShopInfo"))[0]["content"]);
		Assert.Equal("x100", GameFixture.Find<UIMsg_PurchaseSkin>().txt_Num.text);

		RabbitMQSingleton.rmqMessageRequestList.Clear();
		shop.BttnClick_PurchaseSkinPromotion(10);
		shop.BttnClick_ConfirmPurchaseSkinPromotion();
		Assert.Null(MenuFixture.Pending("WriteUserPurchaseInternalInfo"));
		Assert.NotNull(GameFixture.Find<UIPanel_ShopOutlookInfo>());
	}

	// The hero skin shop shows the chosen hero's skins; a skin not owned shows its rarity's diamond price and
	// can be bought (the confirm tip opens with that price); a locked hero's skins cannot be bought.
	[Fact]
	public void HeroSkinShop_PricesAndLockedHero()
	{
		OpenShop(0, 100).BttnClick_OpenHeroSkinShop(1001);
		EngineHost.Step(1);
		UIPanel_HeroSkinShop shop = GameFixture.Find<UIPanel_HeroSkinShop>();
		UIItem_HeroSkinShop_HeroSkin[] skins = Object.FindObjectsOfType<UIItem_HeroSkinShop_HeroSkin>();
		Assert.Equal(new[] { 100101, 100102 }, skins.Select(k => k.skinId).OrderBy(k => k));
		Assert.False(shop.panel_LockedOutlook.activeSelf);

		shop.ChangeHeroOutlook(skins.Single(k => k.skinId == 100102));
		Assert.True(shop.panel_LockedOutlook.activeSelf);
		Assert.Equal("60", shop.txt_CostUnlockOutlook.text);
		shop.BttnClick_PurchaseOutlook();
		UITips_ConfirmPurchaseSkin tip = GameFixture.Find<UITips_ConfirmPurchaseSkin>();
		Assert.Equal("60", tip.txt_Cost.text);
		tip.BttnClick_Close();
		EngineHost.Step(1);

		UIScrollItem_SelectWeapon hero1002 = Object.FindObjectsOfType<UIScrollItem_SelectWeapon>().Single(h => h.ID == 1002 && h.transform.parent == shop.heroitemcopy.transform.parent);
		shop.BttnClick_SelectHero(hero1002);
		Assert.True(shop.panel_HeroLocked.activeSelf);
		shop.tweener_PleaseUnlockHeroFirst.enabled = false;
		shop.BttnClick_PurchaseOutlook();
		Assert.Null(GameFixture.Find<UITips_ConfirmPurchaseSkin>());
		Assert.True(shop.tweener_PleaseUnlockHeroFirst.enabled);
	}

	/// <summary>Logs in with this activity list from the server and opens the shop's discount tab.</summary>
	static UIPanel_Shop_Discount OpenDiscounts(string activities)
	{
		MenuFixture.Login(loadMenu: false);
		MenuFixture.Reply("ReadActivityInfoRsp", 0, JArray.Parse(activities));
		MenuFixture.LoadMenu();
		EngineHost.Command("click UIButton_Shop");
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_ShopMain>().BttnClick_OpenDiscount();
		EngineHost.Step(1);
		return GameFixture.Find<UIPanel_Shop_Discount>();
	}

	// A discount activity (an activity goal whose condition is paying coins or diamonds) shows in the shop's
	// discount tab as its reward's card, with price, discount and count; a goal already taken shows as bought.
	[Fact]
	public void Discounts_ShowTheDiscountGoals()
	{
		UIPanel_Shop_Discount tab = OpenDiscounts(@"[
			{id:1,type:9,title:'Sale',oddActivityEvents:[
				{id:11,activityid:1,conditionid:17,minvalue:50,maxvalue:0,maxprogress:30,status:0,oddActivityEventsRewards:[{rewardid:1002,rewardnum:10}]},
				{id:12,activityid:1,conditionid:18,minvalue:900,maxvalue:0,maxprogress:10,status:1,oddActivityEventsRewards:[{rewardid:31001,rewardnum:5}]}]}]");
		UIItem_Discount_Hero hero = Assert.Single(Object.FindObjectsOfType<UIItem_Discount_Hero>());
		Assert.Equal(new[] { "Hero1002", "x10", "50", "30%" }, new[] { hero.txt_Name.text, hero.txt_Num.text, hero.txt_Cost.text, hero.txt_PersentOff.text });
		Assert.False(hero.panel_Purchased.activeSelf);
		UIItem_Discount_Weapon weapon = Assert.Single(Object.FindObjectsOfType<UIItem_Discount_Weapon>());
		Assert.Empty(Object.FindObjectsOfType<UIItem_Discount_Skin>());
		Assert.Equal("900", weapon.txt_Cost.text);
		Assert.True(weapon.panel_Purchased.activeSelf);
		Assert.False(tab.tips_NoProduct.activeSelf);
	}

	// A roll message with no goals, and a discount whose reward no list holds, leave the other cards of the tab.
	[Fact]
	public void Discounts_AnEmptyRollMessageAndAnUnknownReward_LeaveTheOtherCards()
	{
		OpenDiscounts(@"[
			{id:5,type:8,title:'R0',oddActivityEvents:[]},
			{id:6,type:8,title:'R1',oddActivityEvents:[{id:61,activityid:6,minvalue:0,maxvalue:0,status:0}]},
			{id:1,type:9,title:'Sale',oddActivityEvents:[
				{id:13,activityid:1,conditionid:17,minvalue:70,maxvalue:0,maxprogress:30,status:0,oddActivityEventsRewards:[{rewardid:39999,rewardnum:1}]},
				{id:11,activityid:1,conditionid:17,minvalue:50,maxvalue:0,maxprogress:30,status:0,oddActivityEventsRewards:[{rewardid:1002,rewardnum:10}]}]}]");

		Assert.Equal(2, ActiveEventSingleton.rollMessageList.Count);
		Assert.Equal("70", Assert.Single(Object.FindObjectsOfType<UIItem_Discount_Weapon>()).txt_Cost.text);
		Assert.Equal("Hero1002", Assert.Single(Object.FindObjectsOfType<UIItem_Discount_Hero>()).txt_Name.text);
		Assert.DoesNotContain(GameFixture.Log, m => m.Contains("Exception"));
	}

	// The first-charge promotion shows what it gives (hero and weapon cards, skin, diamonds, slot machine
	// turns) and leads to the diamond shop; the currency shop shows the new-year offer until it is bought.
	[Fact]
	public void Promotions_FirstChargeAndNewYearOffer()
	{
		MenuFixture.Login();
		Assert.Equal("", EngineHost.Command("click UIButton_PromotionInfo"));
		UIPanel_PromotionInfo info = GameFixture.Find<UIPanel_PromotionInfo>();
		UIItem_Promotion offer = info.item_firstCharge;
		Assert.Equal(new[] { "Hero1003", "20", "Weapon31001", "10", "1", "60", "1" },
			new[] { offer.txt_HeroName.text, offer.txt_HeroNum.text, offer.txt_WeaponName.text, offer.txt_WpNum.text, offer.txt_HOutlookNum[0].text, offer.txt_Diamond.text, offer.txt_TigerMachine.text });
		info.BttnClick_OpenShop();
		EngineHost.Step(2);
		Assert.True(GameFixture.Find<UIPanel_ShopMain>().panel_CurrencyShop.activeSelf);
		Assert.False(GameFixture.Find<UIPanel_ShopMain>().panel_RandomShop.activeSelf);

		UIPanel_CurrencyShop currency = GameFixture.Find<UIPanel_CurrencyShop>();
		Assert.True(currency.item_NewYearPromotion.gameObject.activeSelf);
		Assert.Equal("300", currency.item_NewYearPromotion.txt_Diamond.text);
		// The countdown shows the hours left until the offer's end.
		EngineHost.Step(1);
		int hours = (int)(System.DateTime.Parse(GameFixture.Gm.promotions.newYearPromotions.EndTime) - GameTimeSingleton.now()).TotalHours;
		Assert.InRange(int.Parse(currency.item_NewYearPromotion.txt_CountDown_hour.text), hours - 1, hours);
		MenuFixture.Reply("ReadBaseInfoRsp", 0, JObject.FromObject(new ReadUserBaseInfoDto() { uid = MenuFixture.Uid, nickname = "tester", aid = 100101, nychrd = 1 }));
		currency.RefreshNewYearCharge();
		Assert.False(currency.item_NewYearPromotion.gameObject.activeSelf);
		Assert.True(currency.item_TeamIntro.activeSelf);
	}

	// The slot machine: with 200 coins a turn starts, the lever pulls itself a second later and the reel spins
	// round its rows (it loops), slows, redraws the prizes of the rows ahead (each row asked of the controller again as it
	// comes into view), stops on one row, and the prize that row shows is paid.
	[Fact]
	public void SlotMachine_PaysTheRowItStopsOn()
	{
		OpenShop(200, 0).BttnClick_OpenChouDan();
		EngineHost.Step(2);
		UIPanel_ChouDanNew machine = GameFixture.Find<UIPanel_ChouDanNew>();
		EnhancedUI.EnhancedScroller.EnhancedScroller reel = machine._slotControllers.scroller;
		machine.BttnClick_OpenCostCoin();
		Assert.True(machine.panel_Running.activeSelf);
		EngineHost.Step(45);
		// Half a second after the pull the reel still spins.
		Assert.True(machine.panel_Running.activeSelf);
		Assert.True(reel.LinearVelocity < -1000f);
		// The machine plays its own sounds: the menu's music has faded out.
		Assert.Equal(0f, GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().volume);
		EngineHost.Step(120);

		Assert.False(machine.panel_Running.activeSelf);
		Assert.Equal(0f, reel.LinearVelocity);
		// It stopped with one row in the middle of the view, the only row in view, showing the prize paid.
		ChouDanSlotCellView row = machine._slotControllers.GetComponentsInChildren<ChouDanSlotCellView>().Single(r => r.active);
		Assert.Equal(row.dataIndex * 150 + 75 - 50, reel.GetComponent<UnityEngine.UI.ScrollRect>().content.localPosition.y);
		TigerMachineLoot prize = machine.m_slot;
		Assert.Same(machine.m_slotList[row.dataIndex], prize);
		Assert.Same(prize.sprite, row.slotImage.Single().sprite);
		if (prize.rewardType == RewardType.金币)
			Assert.Equal(200 + prize.GetNum, (int)CurrencySingleton.antyScurrency.coin);
		else if (prize.rewardType == RewardType.钻石)
			Assert.Equal(prize.GetNum, (int)CurrencySingleton.antyScurrency.diamond);
		else
			Assert.Equal(prize.RewardID, (int)MenuFixture.Content(MenuFixture.Pending(prize.rewardType == RewardType.英雄碎片 ? "WriteHeroInfo" : "WriteWeaponInfo"))[0][prize.rewardType == RewardType.英雄碎片 ? "heroid" : "weaponid"]);
	}

	/// <summary>Opens the egg camp and clicks a draw button; returns the machine of groupNum eggs.</summary>
	static UIPanel_Shop_ChouDan_1 DrawInTheEggCamp(int groupNum, string button)
	{
		OpenShop(0, 0).BttnClick_OpenEggCamp();
		EngineHost.Step(2);
		GameObject.Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		return Object.FindObjectsOfType<UIPanel_Shop_ChouDan_1>().Single(m => m.m_GroupNum == groupNum);
	}

	// The page's one-egg button spins its machine's reel, hiding the buttons; it snaps on a row once it slows,
	// the row's egg opens the chest popup, and the buttons come back.
	[Fact]
	public void EggMachine_StopsOnARow_AndOpensItsChest()
	{
		UIPanel_Shop_ChouDan_1 machine = DrawInTheEggCamp(1, "Bttn_DropOne");
		Assert.False(machine.panel_chouDanMain.panel_Buttons.activeSelf);
		EngineHost.Step(60);
		Assert.Equal(UIPanel_Shop_ChouDan_1.GameStateEnum.Rolling, machine._gameState);
		EngineHost.Step(240);

		Assert.Equal(UIPanel_Shop_ChouDan_1.GameStateEnum.GameOver, machine._gameState);
		Assert.Contains(machine.m_slotGrp, machine.m_slotGrpList);
		Assert.Equal(machine.m_slotGrp[0].RewardID, GameFixture.Find<UIPanel_ChestDrop>().ChestSpawnerID);
		Assert.True(machine.panel_chouDanMain.panel_Buttons.activeSelf);
	}

	// The six-egg machine's diamond draw rolls from the diamond pool, holds at least one egg of 300 or more, and opens
	// the egg-group popup with its six eggs.
	[Fact]
	public void EggMachine_SixEggDiamondDraw_OpensTheGroupWithARareEgg()
	{
		UIPanel_Shop_ChouDan_1 machine = DrawInTheEggCamp(6, "Bttn_DropSix_Diamond");
		EngineHost.Step(300);

		Assert.Equal(UIPanel_Shop_ChouDan_1.GameStateEnum.GameOver, machine._gameState);
		Assert.Equal(6, machine.m_slotGrp.Length);
		Assert.All(machine.m_slotGrp, egg => Assert.Contains(machine.allslots_diamond, d => d.RewardID == egg.RewardID));
		Assert.Contains(machine.m_slotGrp, egg => egg.RewardID >= 300);
		Assert.Equal(machine.m_slotGrp.Select(egg => "Egg" + egg.RewardID), GameFixture.Find<UIPanel_EggGroup>().txt_EggIcon.Select(t => t.text));
	}
}
