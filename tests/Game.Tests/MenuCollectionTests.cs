using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Collection jobs of the main menu: heroes and weapons, leveled up with coins and cards. The coin spend
// goes through the confirm tip (a CurrencyChangeBase) to RabbitMQClientManager.WritePurchaseInfo_Currency; the reply
// is crafted as the server answers a spend it accepts.
[Collection("Engine")]
public class MenuCollectionTests
{
	static UIPanel_AllCharacterList OpenHeroes(int coin, string heroes)
	{
		MenuFixture.Login(coin: coin, loadMenu: false);
		MenuFixture.Reply("ReadHeroInfoRsp", 0, JArray.Parse(heroes));
		MenuFixture.LoadMenu();
		Assert.Equal("", EngineHost.Command("click Bttn_Heroes"));
		EngineHost.Step(2);
		return GameFixture.Find<UIPanel_AllCharacterList>();
	}

	static string ItemLevel(UIPanel_AllCharacterList heroes, int heroid)
	{
		return heroes.heroItemCopy.transform.parent.Find("heroItem_" + heroid + "/CurrentLevelGrp/CurrentLevel").GetComponent<UnityEngine.UI.Text>().text;
	}

	/// <summary>The confirm tip's spend, answered as the server answers a spend it accepts; the order sent.</summary>
	static JObject ConfirmAndPay()
	{
		GameFixture.Find<UITips_ConfirmCost>().BttnClick_Confirm();
		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		JObject order = (JObject)((JArray)MenuFixture.Content(spend))[0];
		JObject paid = (JObject)order.DeepClone();
		paid["status"] = 2;
		MenuFixture.Answer(spend, new JArray(paid));
		return order;
	}

	// A hero with enough cards and coins levels up: the confirmed coin spend is paid, the cards are used, the
	// hero is written, and the server's answer gives the level-up experience and shows the new level.
	[Fact]
	public void Heroes_LevelUpPaysCoinsAndCards()
	{
		UIPanel_AllCharacterList heroes = OpenHeroes(500, "[{heroid:1001,unlckd:true,clvl:0,cfgm:10,colkidx:100101}]");
		Assert.Equal("1", ItemLevel(heroes, 1001));
		// A locked skin's tile counts the fragments of its own rarity (not of the skin worn).
		OutlookBase r1 = GameFixture.Gm.characters[0]._characterOutlook.Single(o => o.ID == 100102);
		Assert.Equal("0/" + GameFixture.Gm.outlooklists[GameFixture.Gm.OutlookRarity_To_ListIndex(r1.outlookRarity)].unlockCost.fragmentCost, GameObject.Find("Button_Outlook_100102").GetComponent<UIItem_HeroOutlook>().txt_CrrtFragmentState.text);
		heroes.Bttn_HeroLevelUp();
		Assert.Equal("100", GameFixture.Find<UITips_ConfirmCost>().txt_Cost.text);

		JObject order = ConfirmAndPay();
		Assert.Equal("Upgrade_Hero_1001", (string)order["productid"]);
		Assert.Equal((int)PayChannel.Coin, (int)order["paychannel"]);
		Assert.Equal(100, (int)order["fee"]);
		Assert.Equal(400, (int)CurrencySingleton.antyScurrency.coin);
		Assert.Equal(400, PlayerSingleton.originalPlayerBaseInfo.coin);
		AntiCurrentInfo hero = PlayerGameDataSingleton.antiplayergamedata_hero.Single(h => h.id == 1001);
		Assert.Equal(1, (int)hero.clvl);
		Assert.Equal(0, (int)hero.cfgm);

		RMQMessageDtoReq write = MenuFixture.Pending("WriteHeroInfo");
		JObject saved = (JObject)((JArray)MenuFixture.Content(write))[0];
		Assert.Equal(new[] { 1001, 1, 0 }, new[] { (int)saved["heroid"], (int)saved["clvl"], (int)saved["cfgm"] });
		MenuFixture.Answer(write);
		Assert.Equal(GameFixture.Gm.expGet.expGet_HeroLevelUp[1], PlayerPrefs.GetInt("tempExp"));
		Assert.Equal("2", ItemLevel(heroes, 1001));
		Assert.Null(GameFixture.Find<UITips_ConfirmCost>());
	}

	// Unlocking a locked hero takes its unlock price, gives its default skin (written too) and its unlock
	// level.
	[Fact]
	public void Heroes_UnlockGivesTheDefaultSkin()
	{
		UIPanel_AllCharacterList heroes = OpenHeroes(500, "[{heroid:1002,unlckd:false,clvl:0,cfgm:10,colkidx:100201}]");
		heroes.BttnClick_NextHero();
		heroes.Bttn_HeroLevelUp();
		JObject order = ConfirmAndPay();
		Assert.Equal("Upgrade_Hero_1002", (string)order["productid"]);
		Assert.Equal(GameFixture.Gm.characters[1]._characterUnlockCost.cost, (int)order["fee"]);

		AntiCurrentInfo hero = PlayerGameDataSingleton.antiplayergamedata_hero.Single(h => h.id == 1002);
		Assert.True(hero.unlckd);
		Assert.Equal(GameFixture.Gm.characters[1]._characterUnlockLevel - 1, (int)hero.clvl);
		Assert.Equal(0, (int)hero.cfgm);
		JObject skin = (JObject)((JArray)MenuFixture.Content(MenuFixture.Pending("WriteSkinInfo")))[0];
		Assert.Equal(100201, (int)skin["skinid"]);
		Assert.Equal(1, (int)skin["lkd"]);
		Assert.True((bool)MenuFixture.Content(MenuFixture.Pending("WriteHeroInfo"))[0]["unlckd"]);
	}

	// Too few cards asks nothing; too few coins shows the not-enough-coins tip; a spend the server refuses
	// ([null]) shows it too and leaves the hero and the coins as they were.
	[Fact]
	public void Heroes_LevelUpRefusals()
	{
		UIPanel_AllCharacterList heroes = OpenHeroes(50, "[{heroid:1001,unlckd:true,clvl:0,cfgm:9,colkidx:100101}]");
		heroes.Bttn_HeroLevelUp();
		Assert.Null(GameFixture.Find<UITips_ConfirmCost>());
		Assert.Null(GameFixture.Find<UITips_NotEnoughCoin>());

		MenuFixture.Reply("ReadHeroInfoRsp", 0, JArray.Parse("[{heroid:1001,unlckd:true,clvl:0,cfgm:10,colkidx:100101}]"));
		heroes.Bttn_HeroLevelUp();
		UITips_NotEnoughCoin lack = GameFixture.Find<UITips_NotEnoughCoin>();
		Assert.Equal("50", lack.txt_Lack.text);
		lack.BttnClick_Close();
		EngineHost.Step(1);

		MenuFixture.Reply("ReadBaseInfoRsp", 0, JObject.FromObject(new ReadUserBaseInfoDto() { uid = MenuFixture.Uid, nickname = "tester", coin = 500, aid = 100101 }));
		heroes.Bttn_HeroLevelUp();
		GameFixture.Find<UITips_ConfirmCost>().BttnClick_Confirm();
		MenuFixture.Answer(MenuFixture.Pending("WriteUserPurchaseInternalInfo"), JArray.Parse("[null]"));
		Assert.NotNull(GameFixture.Find<UITips_NotEnoughCoin>());
		Assert.Equal(500, (int)CurrencySingleton.antyScurrency.coin);
		Assert.Equal(0, (int)PlayerGameDataSingleton.antiplayergamedata_hero.Single(h => h.id == 1001).clvl);
		Assert.Null(MenuFixture.Pending("WriteHeroInfo"));
	}

	// A locked skin is only previewed, with its rarity's diamond price; buying it spends the diamonds,
	// unlocks and writes the skin, and the hero then wears it (written as the hero's skin).
	[Fact]
	public void Heroes_BuyAndWearASkin()
	{
		MenuFixture.Login(diamond: 100);
		EngineHost.Command("click Bttn_Heroes");
		EngineHost.Step(2);
		UIPanel_AllCharacterList heroes = GameFixture.Find<UIPanel_AllCharacterList>();
		heroes.SelectAnOutlook(100102, false);
		Assert.True(heroes.button_PurchaseOutlook.activeSelf);
		Assert.Equal("60", heroes.txt_CostPurchseOutlook.text);
		Assert.Null(MenuFixture.Pending("WriteHeroInfo"));

		heroes.BttnClick_PurchaseOutlook();
		UITips_ConfirmPurchaseSkin tip = GameFixture.Find<UITips_ConfirmPurchaseSkin>();
		tip.BttnClick_Confirm();
		RMQMessageDtoReq spend = MenuFixture.Pending("WriteUserPurchaseInternalInfo");
		Assert.Equal("Purchase_Skin_100102", (string)MenuFixture.Content(spend)[0]["productid"]);
		MenuFixture.Answer(spend);

		Assert.Equal(40, (int)CurrencySingleton.antyScurrency.diamond);
		JObject skin = (JObject)((JArray)MenuFixture.Content(MenuFixture.Pending("WriteSkinInfo")))[0];
		Assert.Equal(new[] { 100102, 1 }, new[] { (int)skin["skinid"], (int)skin["lkd"] });
		Assert.Equal(100102, (int)MenuFixture.Content(MenuFixture.Pending("WriteHeroInfo"))[0]["colkidx"]);
		Assert.Equal(100102, (int)PlayerGameDataSingleton.antiplayergamedata_hero.Single(h => h.id == 1001).cOlkIdx);
		Assert.False(heroes.button_PurchaseOutlook.activeSelf);
	}

	static UIPanel_Weapon_Main OpenWeapons(int coin, string weapons)
	{
		MenuFixture.Login(coin: coin, loadMenu: false);
		MenuFixture.Reply("ReadWeaponInfoRsp", 0, JArray.Parse(weapons));
		MenuFixture.LoadMenu();
		Assert.Equal("", EngineHost.Command("click Bttn_Weapons"));
		EngineHost.Step(2);
		return GameFixture.Find<UIPanel_Weapon_Main>();
	}

	// The weapon screen opens on weapon 11001; upgrading it pays the confirmed coins, uses the cards, writes
	// the weapon, and the server's answer gives the experience and shows level 2 in the details and the list.
	[Fact]
	public void Weapons_UpgradePaysCoinsAndCards()
	{
		UIPanel_Weapon_Main main = OpenWeapons(500, "[{weaponid:11001,unlckd:true,clvl:0,cfgm:10}]");
		UIPanel_Weapon_BaseAttribute details = main.wp_baseAttribute;
		Assert.Equal("Weapon11001", details.wp_Info.txt_Name.text);
		Assert.Equal("1", details.wp_Info.txt_LevelSt.text);
		details.BttnClick_WeaponUpgrade();
		JObject order = ConfirmAndPay();
		Assert.Equal("Upgarde_Weapon_11001", (string)order["productid"]);
		Assert.Equal(100, (int)order["fee"]);
		Assert.Equal(400, (int)CurrencySingleton.antyScurrency.coin);

		RMQMessageDtoReq write = MenuFixture.Pending("WriteWeaponInfo");
		JObject saved = (JObject)((JArray)MenuFixture.Content(write))[0];
		Assert.Equal(new[] { 11001, 1, 0 }, new[] { (int)saved["weaponid"], (int)saved["clvl"], (int)saved["cfgm"] });
		MenuFixture.Answer(write);
		Assert.Equal(GameFixture.Gm.expGet.expGet_WeaponLevelUp[1], PlayerPrefs.GetInt("tempExp"));
		Assert.Equal("2", details.wp_Info.txt_LevelSt.text);
		Assert.Equal("2", Object.FindObjectsOfType<UIItem_WeaponList>().Single(i => i.ID == 11001).txt_Level.text);
	}

	// The distance tabs show only the weapons good at that distance; Next steps through all of them.
	[Fact]
	public void Weapons_DistanceTabsAndNext()
	{
		UIPanel_Weapon_Main main = OpenWeapons(0, "[]");
		main.wp_list.BttnClick_Label_Middle();
		int[] shown = Object.FindObjectsOfType<UIItem_WeaponList>().Select(i => i.ID).OrderBy(i => i).ToArray();
		Assert.Equal(new[] { 21001, 31001 }, shown);
		main.wp_list.BttnClick_Label_All();
		Assert.Equal(4, Object.FindObjectsOfType<UIItem_WeaponList>().Length);

		main.wp_list.NextWeapon();
		Assert.Equal("Weapon41001", main.wp_baseAttribute.wp_Info.txt_Name.text);
		Assert.True(Object.FindObjectsOfType<UIItem_WeaponList>().Single(i => i.ID == 41001).select.activeSelf);
		Assert.False(Object.FindObjectsOfType<UIItem_WeaponList>().Single(i => i.ID == 11001).select.activeSelf);
	}

	// The menu's chick (AvatarSys2) wears outlook 1, merged from its parts onto its skeleton; key 3 dresses it in
	// outlook 2, key 2 changes nothing, key 1 dresses it in outlook 1 again.
	[Fact]
	public void Chick_KeysChangeItsOutlook()
	{
		MenuFixture.Login();
		SkinnedMeshRenderer chick = GameObject.Find("Chick_Odd_Bip(Clone)").GetComponent<SkinnedMeshRenderer>();
		// The part's material as the chick wears it (a renderer's own copy: "outlook_1 (Instance)").
		System.Func<string> wears = () => chick.materials.Single().name.Split(' ')[0];
		Assert.Equal("outlook_1", wears());
		Assert.All(chick.bones, bone => Assert.Equal(chick.transform, bone.root));

		foreach ((string key, string outlook) in new[] { ("3", "outlook_2"), ("2", "outlook_2"), ("1", "outlook_1") })
		{
			Assert.Equal("", EngineHost.Command("key " + key));
			EngineHost.Step(1);
			Assert.Equal(outlook, wears());
		}
		Assert.All(chick.bones, bone => Assert.Equal(chick.transform, bone.root));
	}
}
