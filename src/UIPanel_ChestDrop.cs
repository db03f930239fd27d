/*
 * Runs one egg draw from start to reveal. Start finds the CC_GameManager and calls GetAChest,
 * which picks a chest and its drops, adds each drop to the player's local data and sends each
 * change to the server. When the coin and diamond write succeeds, or at once when no currency
 * dropped, OnUpdateBaseInfo_Success shows the egg and sets a one-second timer. Update then cracks
 * the egg and steps through the cards, one per second or per click, removing each card from
 * getCards until the list is empty and the summary appears. The write callbacks registered on
 * rabbitmqclientmanager clear themselves on success and resend on failure.
 */
using UnityEngine;
using System.Collections.Generic; // for List

using CodeStage.AntiCheat.ObscuredTypes;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RabbitMQ.Client.Exceptions;
using System;

using UnityEngine.UI;
using CydaLin;
using Beebyte.Obfuscator;


/// <summary>
/// Implements the server callbacks so that rabbitmqclientmanager can report each write back to this
/// panel.
/// </summary>
public class UIPanel_ChestDrop : MonoBehaviour, IUpdateBaseInfo, IWriteHeroInfo, IWriteSkinInfo, IWriteWeaponInfo
{
	/// <summary>
	/// ChestSpawnerID % 100 chooses the chest: a nonzero remainder asks for that exact chest, and
	/// zero asks for any chest. For example, 305 gives 5 (exact) and 300 gives 0 (any).
	/// </summary>
	public int ChestSpawnerID;
	/// <summary>
	/// When true, the card-by-card reveal is skipped and the summary opens right after the egg
	/// cracks.
	/// </summary>
	public bool b_directlyOpen;

	/// <summary>
	/// There is one display set per ChestRarity; only the set matching getChest is shown and
	/// cracked.
	/// </summary>
	public ChestUIBase Egg_A;
	public ChestUIBase Egg_B;
	public ChestUIBase Egg_C;
	public ChestUIBase Egg_D;
	public ChestUIBase Egg_E;
	public ChestUIBase Egg_A_P;
	public ChestUIBase Egg_A_J;
	public ChestUIBase Egg_B_J;
	public ChestUIBase Egg_C_J;

	/// <summary>
	/// These card views are reused for every drop, and ShowNextCard turns on the one matching the
	/// drop's DropType. WEAPON_OUTLOOK drops use weaponCard.
	/// </summary>
	public UIPanel_ShowACard heroCard;
	public UIPanel_ShowACard weaponCard;
	public UIPanel_ShowACard diamondCard;
	public UIPanel_ShowACard coinCard;
	public UIPanel_ShowACard heroOutlookCard;

	/// <summary>
	/// The card view receives an effect chosen by the drop's CardRarity: V1 uses Effect_Regular, V2
	/// uses Effect_Rare and V3 uses Effect_Lengend.
	/// </summary>
	[SerializeField]
	[Header("------------------普通卡片，特效")]
	public CardEffectBase Effect_Regular;
	[SerializeField]
	[Header("------------------稀有卡片，特效")]
	public CardEffectBase Effect_Rare;
	[SerializeField]
	[Header("------------------传奇卡片，特效")]
	public CardEffectBase Effect_Lengend;

	/// <summary>
	/// Parent for spawned effects. The egg effect is named CardFX so that ShowNextCard can find it
	/// and destroy it.
	/// </summary>
	public Transform vfxParent;

	private CC_GameManager gamemanager;
	public UIPanel_ShowSummaryCard panel_Summary;
	/// <summary>
	/// Set once the summary shows; until then Bttn_ClosePanel does nothing.
	/// </summary>
	private bool b_ShowSummary;

	// 进来抽取的蛋的信息；
	public Chest getChest;
	// 卡片的信息；
	public List<Drops> getCards;

	/// <summary>
	/// Both timers hold absolute Time.time deadlines, and 0 means not set. Update acts only when a
	/// value is nonzero and has passed.
	/// </summary>
	float timer_shownextcard;
	float timer_openAchest;

	/// <summary>
	/// Set by Initial when this panel belongs to an egg group; it stays null when the panel is
	/// opened alone.
	/// </summary>
	UIPanel_EggGroup uipanel_egggroup;

	/// <summary>
	/// Coin and diamond totals summed over every drop of this draw. They are sent in one
	/// UpdateBaseInfo_Currency call, and the same totals are sent again on failure.
	/// </summary>
	int updatebaseinfo_deltadiamond;
	int updatebaseinfo_deltacoin;
	int writeheroinfo_listindex;
	/// <summary>
	/// Each list holds the list index of every hero, weapon or skin written in this draw, with no
	/// duplicates, so a failure handler can resend each entry once.
	/// </summary>
	List<int> writeheroinfo_listindices = new List<int>();
	int writeweaponinfo_listindex;
	List<int> writeweaponinfo_listindices = new List<int>();
	int writeskininfo_listindex;
	List<int> writeskininfo_listindices = new List<int>();

	void Start()
	{
		// This lookup must come before GetAChest, which uses gamemanager throughout.
		gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

		GetAChest();
	}

	/// <summary>
	/// Must be called before Start runs, or GetAChest will not add this draw's drops to the group
	/// summary.
	/// </summary>
	public void Initial(UIPanel_EggGroup panelgroup)
	{
		uipanel_egggroup = panelgroup;
	}



	void Update()
	{
		// The timer is cleared before OpenTheChest so the crack runs only once.
		if (Time.time > timer_openAchest && timer_openAchest != 0)
		{
			timer_openAchest = 0;
			OpenTheChest();
		}

		// This timer is not cleared here. ShowNextCard, called through Bttn_CloseCard, either sets
		// it one second ahead or sets it to 0 after the last card.
		if (Time.time > timer_shownextcard && timer_shownextcard != 0)
		{
			Bttn_CloseCard();
		}
	}

	// 获得一个蛋；为此能抽到什么东西；
	void GetAChest()
	{
		int listindex = gamemanager.ChestID_To_EggListIndex(ChestSpawnerID);
		// If ChestDropManager reports that this spawner cannot be drawn, the popup closes and
		// nothing is drawn, written or shown.
		if (ChestDropManager.instance.GetTheChestSpawner(listindex, gamemanager) == false)
		{
			this.GetComponent<Popup>().Close_AutoOpenOtherCanvas();
			return;
		}

		// 抽取蛋；
		if (ChestSpawnerID % 100 > 0)
		{
			getChest = ChestDropManager.instance.RequestTheChest(gamemanager, ChestSpawnerID); // 抽中的玩家的蛋；
		}
		else
		{
			getChest = ChestDropManager.instance.RequestAChest(gamemanager); // 抽中的玩家的蛋；
		}
		// With no chest, the method returns before any drop is applied, so no write is sent.
		if (getChest == null)
		{
			// 自动刷新界面；
			this.GetComponent<Popup>().Close_AutoOpenOtherCanvas();
			return;
		}

		// 看看此次装满后开蛋会获取到的卡片是什么；
		getCards = ChestDropManager.instance.RequestAnEgg(getChest._chestIndex, gamemanager);

		// 卡片汇总统计；
		panel_Summary.AddDrops(getCards);
		// Drops go to this panel's summary and, inside a group, to the group's summary as well.
		if (uipanel_egggroup)
		{
			uipanel_egggroup.panel_Summary.AddDrops(getCards);
		}

		// 根据协议发送后等结果，并最终结算；
		for (int i = 0; i < getCards.Count; i++)
		{
			// 获取道具类型；
			getCards[i]._dropType = gamemanager.ProductID_To_DropType(getCards[i]._uniqueIndex);

			// 根据道具类型获取道具；
			if (getCards[i]._dropType == DropType.DIAMOND)
			{
				// Diamonds and coins are only summed here; they are sent once, after the loop.
				updatebaseinfo_deltadiamond += getCards[i].m_dropNum;

				// 官方的一个任务统计系统；
				gamemanager.trackingManager.OnRewardDiamond(getCards[i].m_dropNum, "抽蛋");
			}
			else if (getCards[i]._dropType == DropType.COIN)
			{
				updatebaseinfo_deltacoin += getCards[i].m_dropNum;
			}
			else if (getCards[i]._dropType == DropType.HERO)
			{
				// A result of -1 means the player's hero list has no entry for this id. That card
				// is skipped, so nothing is added or written for it, but it is still shown.
				int listindex2 = gamemanager.CharacterIndex_To_ArrayListIndex(getCards[i]._uniqueIndex);
				// 后端配置错误；
				if (listindex2 == -1)
					continue;

				AntiCurrentInfo antinfo = PlayerGameDataSingleton.antiplayergamedata_hero[listindex2];
				// Adds the dropped count to cfgm on antinfo. The write below reads every field
				// back from PlayerGameDataSingleton.
				antinfo.cfgm = (int)PlayerGameDataSingleton.antiplayergamedata_hero[listindex2].cfgm + getCards[i].m_dropNum;

				writeheroinfo_listindex = listindex2;
				// Each index is recorded once, so a failure resends a hero once, however many of
				// its cards dropped.
				if (!writeheroinfo_listindices.Contains(listindex2))
					writeheroinfo_listindices.Add(listindex2);
				// Registration comes before the call so that the reply reaches this panel.
				gamemanager.rabbitmqclientmanager.iWriteHeroInfo = this;
				gamemanager.rabbitmqclientmanager.WriteHeroInfo(
					(int)getCards[i]._uniqueIndex, 
					(bool)PlayerGameDataSingleton.antiplayergamedata_hero[listindex2].unlckd, 
					(int)PlayerGameDataSingleton.antiplayergamedata_hero[listindex2].clvl, 
					(int)PlayerGameDataSingleton.antiplayergamedata_hero[listindex2].cfgm, 
					(int)PlayerGameDataSingleton.antiplayergamedata_hero[listindex2].cOlkIdx, 
					(int)PlayerGameDataSingleton.antiplayergamedata_hero[listindex2].usdN);


			}
			else if (getCards[i]._dropType == DropType.WEAPON)
			{
				int listindex2 = gamemanager.WeaponIndex_To_ArrayListIndex(getCards[i]._uniqueIndex);
				// 后端配置错误；
				if (listindex2 == -1)
					continue;

				AntiCurrentInfo antinfo = PlayerGameDataSingleton.antiplayergamedata_weapon[listindex2];
				antinfo.cfgm = (int)PlayerGameDataSingleton.antiplayergamedata_weapon[listindex2].cfgm + getCards[i].m_dropNum;

				writeweaponinfo_listindex = listindex2;
				if (!writeweaponinfo_listindices.Contains(listindex2))
					writeweaponinfo_listindices.Add(listindex2);
				gamemanager.rabbitmqclientmanager.iWriteWeaponInfo = this;
				gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
					(int)getCards[i]._uniqueIndex,
					(bool)PlayerGameDataSingleton.antiplayergamedata_weapon[listindex2].unlckd,
					(int)PlayerGameDataSingleton.antiplayergamedata_weapon[listindex2].clvl,
					(int)PlayerGameDataSingleton.antiplayergamedata_weapon[listindex2].cfgm,
					(int)PlayerGameDataSingleton.antiplayergamedata_weapon[listindex2].cOlkIdx,
					(int)PlayerGameDataSingleton.antiplayergamedata_weapon[listindex2].usdN);
			}
			else if (getCards[i]._dropType == DropType.HERO_OUTLOOK)
			{
				int listindex2 = gamemanager.OutlookIndex_To_ArrayListIndex(getCards[i]._uniqueIndex);
				// 后端配置错误；
				if (listindex2 == -1)
					continue;
				// Skins follow the same pattern as heroes, but the index is recorded before cfgm
				// changes, and WriteSkinInfo takes lkd and cbtln in place of unlckd, cOlkIdx and
				// usdN.
				writeskininfo_listindex = listindex2;
				if (!writeskininfo_listindices.Contains(listindex2))
					writeskininfo_listindices.Add(listindex2);

				AntiCurrentOutlookInfo antinfo = PlayerGameDataSingleton.antiplayergamedata_heroskin[listindex2];
				antinfo.cfgm = (int)PlayerGameDataSingleton.antiplayergamedata_heroskin[listindex2].cfgm + getCards[i].m_dropNum;

				gamemanager.rabbitmqclientmanager.iWriteSkinInfo = this;
				gamemanager.rabbitmqclientmanager.WriteSkinInfo(
					(int)getCards[i]._uniqueIndex,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[listindex2].lkd,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[listindex2].clvl,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[listindex2].cbtln,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[listindex2].cfgm);
			}
		}




		// 因为有些道具不需要处理；所以需要不为0时，才去发协议；
		if (updatebaseinfo_deltadiamond != 0 || updatebaseinfo_deltacoin != 0)
		{
			gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = this;
			// The first argument is null, and "抽蛋获得" is the reason text; the failure path sends
			// the same text again.
			gamemanager.rabbitmqclientmanager.UpdateBaseInfo_Currency(null, updatebaseinfo_deltadiamond, updatebaseinfo_deltacoin, "抽蛋获得");
		}
		// 没有改协议；直接把这个算成OnUpdateBaseInfo_Success；
		else
		{
			OnUpdateBaseInfo_Success();
		}
	}



	/// <summary>
	/// 修改英雄成功；
	/// </summary>
	public void OnWriteHeroInfo_Success()
	{
		// Once Unity has destroyed this component, !this is true, so a reply that arrives after
		// the panel has closed does nothing.
		if (!this)
			return;

		// The registration is cleared only if it still points here, so a panel that registered
		// later stays hooked.
		if (gamemanager.rabbitmqclientmanager.iWriteHeroInfo == (IWriteHeroInfo)this)
		{
			gamemanager.rabbitmqclientmanager.iWriteHeroInfo = null;
		}
	}

	/// <summary>
	/// 修改英雄错误；让它等着重新发；
	/// </summary>
	public bool OnWriteHeroInfo_Failed()
	{
		if (!this)
			return false;

		// Resends every hero written in this draw, using the values now in PlayerGameDataSingleton
		// rather than the values first sent. Returns true after sending, or false if the panel is
		// gone.
		foreach (int heroindex in writeheroinfo_listindices)
		{
			gamemanager.rabbitmqclientmanager.WriteHeroInfo(
				(int)PlayerGameDataSingleton.antiplayergamedata_hero[heroindex].id,
				(bool)PlayerGameDataSingleton.antiplayergamedata_hero[heroindex].unlckd,
				(int)PlayerGameDataSingleton.antiplayergamedata_hero[heroindex].clvl,
				(int)PlayerGameDataSingleton.antiplayergamedata_hero[heroindex].cfgm,
				(int)PlayerGameDataSingleton.antiplayergamedata_hero[heroindex].cOlkIdx,
				(int)PlayerGameDataSingleton.antiplayergamedata_hero[heroindex].usdN);
		}

		return true;
	}

	/// <summary>
	/// 修改武器成功；
	/// </summary>
	public void OnWriteWeaponInfo_Success()
	{
		if (!this)
			return;

		if (gamemanager.rabbitmqclientmanager.iWriteWeaponInfo == (IWriteWeaponInfo)this)
		{
			gamemanager.rabbitmqclientmanager.iWriteWeaponInfo = null;
		}
	}

	/// <summary>
	/// 修改武器错误；让它等着重新发；
	/// </summary>
	public bool OnWriteWeaponInfo_Failed()
	{
		if (!this)
			return false;

		// The same resend as for heroes, for every weapon index of this draw.
		foreach (int weaponindex in writeweaponinfo_listindices)
		{
			gamemanager.rabbitmqclientmanager.WriteWeaponInfo(
				(int)PlayerGameDataSingleton.antiplayergamedata_weapon[weaponindex].id,
				(bool)PlayerGameDataSingleton.antiplayergamedata_weapon[weaponindex].unlckd,
				(int)PlayerGameDataSingleton.antiplayergamedata_weapon[weaponindex].clvl,
				(int)PlayerGameDataSingleton.antiplayergamedata_weapon[weaponindex].cfgm,
				(int)PlayerGameDataSingleton.antiplayergamedata_weapon[weaponindex].cOlkIdx,
				(int)PlayerGameDataSingleton.antiplayergamedata_weapon[weaponindex].usdN);
		}

		return true;
	}

	/// <summary>
	/// 修改皮肤成功；
	/// </summary>
	public void OnWriteSkinInfo_Success()
	{
		if (!this)
			return;

		if (gamemanager.rabbitmqclientmanager.iWriteSkinInfo == (IWriteSkinInfo)this)
		{
			gamemanager.rabbitmqclientmanager.iWriteSkinInfo = null;
		}
	}

	/// <summary>
	/// 修改皮肤错误；让它等着重新发；
	/// </summary>
	public bool OnWriteSkinInfo_Failed()
	{
		if (!this)
			return false;

		// The same resend for skins; the id comes from the ID field, not id.
		foreach (int skinindex in writeskininfo_listindices)
		{
			gamemanager.rabbitmqclientmanager.WriteSkinInfo(
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinindex].ID,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinindex].lkd,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinindex].clvl,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinindex].cbtln,
					(int)PlayerGameDataSingleton.antiplayergamedata_heroskin[skinindex].cfgm);
		}

		return true;
	}

	/// <summary>
	/// 修改金币钻石事件；
	/// </summary>
	public void OnUpdateBaseInfo_Success()
	{
		// Reached either from the server reply or directly from GetAChest. In both cases the egg
		// appears and opens itself about a second later through Update.
		if (!this)
			return;

		if (gamemanager.rabbitmqclientmanager.iUpdateBaseInfo == (IUpdateBaseInfo)this)
		{
			gamemanager.rabbitmqclientmanager.iUpdateBaseInfo = null;
		}

		// Reports updatebaseinfo_deltadiamond, which is 0 when no diamond dropped.
		gamemanager.trackingManager.OnRewardDiamond(updatebaseinfo_deltadiamond, "抽蛋获得");


		if (getChest != null)
		{
			// J eggs also pass _chestIndex so that ShowAnEgg can set their tier icons. A rarity
			// not listed here shows no egg.
			switch (getChest._chestRarity)
			{
				case ChestRarity.Egg_A:
					ShowAnEgg(Egg_A);
					break;
				case ChestRarity.Egg_B:
					ShowAnEgg(Egg_B);
					break;
				case ChestRarity.Egg_C:
					ShowAnEgg(Egg_C);
					break;
				case ChestRarity.Egg_D:
					ShowAnEgg(Egg_D);
					break;
				case ChestRarity.Egg_E:
					ShowAnEgg(Egg_E);
					break;
				case ChestRarity.Egg_A_P:
					ShowAnEgg(Egg_A_P);
					break;

				case ChestRarity.Egg_A_J:
					ShowAnEgg(Egg_A_J, getChest._chestIndex);
					break;
				case ChestRarity.Egg_B_J:
					ShowAnEgg(Egg_B_J, getChest._chestIndex);
					break;
				case ChestRarity.Egg_C_J:
					ShowAnEgg(Egg_C_J, getChest._chestIndex);
					break;
			}
		}

		// 自动开蛋；
		timer_openAchest = Time.time + 1;
	}

	/// <summary>
	/// 修改金币钻石，失败；
	/// </summary>
	public bool OnUpdateBaseInfo_Failed()
	{
		if (!this)
			return false;

		// Sends the same two totals and reason text again. Returns false if the panel is gone.
		gamemanager.rabbitmqclientmanager.ReUpdateBaseInfo_AfterFailed(updatebaseinfo_deltadiamond, "抽蛋获得", updatebaseinfo_deltacoin, "抽蛋获得");

		return true;
	}



	// 【开蛋】；
	void OpenTheChest()
	{
		// 播放蛋破裂的动画；
		if (getChest != null)
		{
			// Uses the same rarity switch as the show step: it hides the still egg and starts that
			// egg's crack animation.
			switch (getChest._chestRarity)
			{
				case ChestRarity.Egg_A:
					Egg_A.showEgg.SetActive(false);
					Egg_A.animEgg.SetActive(true);
					Egg_A.animEgg.GetComponent<Animation>().enabled = true;
					break;
				case ChestRarity.Egg_B:
					Egg_B.showEgg.SetActive(false);
					Egg_B.animEgg.SetActive(true);
					Egg_B.animEgg.GetComponent<Animation>().enabled = true;
					break;
				case ChestRarity.Egg_C:
					Egg_C.showEgg.SetActive(false);
					Egg_C.animEgg.SetActive(true);
					Egg_C.animEgg.GetComponent<Animation>().enabled = true;
					break;
				case ChestRarity.Egg_D:
					Egg_D.showEgg.SetActive(false);
					Egg_D.animEgg.SetActive(true);
					Egg_D.animEgg.GetComponent<Animation>().enabled = true;
					break;
				case ChestRarity.Egg_E:
					Egg_E.showEgg.SetActive(false);
					Egg_E.animEgg.SetActive(true);
					Egg_E.animEgg.GetComponent<Animation>().enabled = true;
					break;
				case ChestRarity.Egg_A_P:
					Egg_A_P.showEgg.SetActive(false);
					Egg_A_P.animEgg.SetActive(true);
					Egg_A_P.animEgg.GetComponent<Animation>().enabled = true;
					break;

				case ChestRarity.Egg_A_J:
					Egg_A_J.showEgg.SetActive(false);
					Egg_A_J.animEgg.SetActive(true);
					Egg_A_J.animEgg.GetComponent<Animation>().enabled = true;
					break;
				case ChestRarity.Egg_B_J:
					Egg_B_J.showEgg.SetActive(false);
					Egg_B_J.animEgg.SetActive(true);
					Egg_B_J.animEgg.GetComponent<Animation>().enabled = true;
					break;
				case ChestRarity.Egg_C_J:
					Egg_C_J.showEgg.SetActive(false);
					Egg_C_J.animEgg.SetActive(true);
					Egg_C_J.animEgg.GetComponent<Animation>().enabled = true;
					break;
			}
		}

		// 准备显示卡包获得的卡片逻辑；（直接开启）；
		if (b_directlyOpen == false)
		{
			// Shows the first card; after that, Update moves on one card per second unless the
			// player clicks first.
			ShowNextCard();
		}
		// 打开全蛋获得卡片界面；
		else
		{
			// Zeroing the timer keeps Update from stepping through cards while the summary is
			// shown.
			timer_shownextcard = 0.0f;
			panel_Summary.ShowCards(gamemanager);
			b_ShowSummary = true;
		}
	}



	/// <summary>
	/// chestuniqueid defaults to 100, whose remainder of 0 leaves the tier images alone. J eggs
	/// pass _chestIndex; for example, 203 sets every tier image to JJCTiers[2]. The remainder must
	/// therefore not exceed the number of tiers.
	/// </summary>
	void ShowAnEgg(ChestUIBase egg, int chestuniqueid = 100)
	{
		egg.showEgg.SetActive(true);

		// An egg without an effect spawns nothing, so ShowNextCard finds no CardFX to destroy.
		if (egg.vfx)
		{
			GameObject cardFX = GameObject.Instantiate(egg.vfx) as GameObject;
			cardFX.SetActive(true);
			cardFX.transform.localScale = Vector3.one;
			cardFX.transform.SetParent(vfxParent, false);
			cardFX.transform.name = "CardFX";
		}

		if (chestuniqueid % 100 > 0 && egg.tierImgs != null)
		{
			for (int i = 0; i < egg.tierImgs.Length; i++)
			{
				egg.tierImgs[i].sprite = gamemanager.JJCTier.JJCTiers[chestuniqueid % 100 - 1].tierIcon;
			}
		}
	}




	void ShowNextCard()
	{
		if (vfxParent.Find("CardFX"))
		{
			Destroy(vfxParent.Find("CardFX").gameObject);
		}


		// 必须全部的卡片都显示完了；才能点击；
		if (getCards == null || getCards.Count == 0)
		{
			// 显示汇总卡片；
			timer_shownextcard = 0.0f;
			// With an empty or null list, the summary shows, the timer stops and Bttn_ClosePanel
			// starts to work.
			panel_Summary.ShowCards(gamemanager);
			b_ShowSummary = true;
			return;
		}


		// Sets the next card to show automatically in one second.
		timer_shownextcard = Time.time + 1f;

		heroCard.gameObject.SetActive(false);
		weaponCard.gameObject.SetActive(false);
		coinCard.gameObject.SetActive(false);
		diamondCard.gameObject.SetActive(false);

		// Always takes the first remaining card and removes it after showing it, so getCards
		// shrinks until it is empty and the sequence ends.
		Drops tempdrop = getCards[0];
		switch (tempdrop._dropType)
		{
			case DropType.HERO:
				heroCard.gameObject.SetActive(true);
				heroCard.GetComponentInChildren<Tweener>().enabled = true;
				ShowCardDetails_HeroCard(tempdrop);
				break;
			case DropType.WEAPON:
				weaponCard.gameObject.SetActive(true);
				weaponCard.GetComponentInChildren<Tweener>().enabled = true;
				ShowCardDetails_WeaponCard(tempdrop);
				break;
			case DropType.DIAMOND:
				diamondCard.gameObject.SetActive(true);
				diamondCard.GetComponentInChildren<Tweener>().enabled = true;
				ShowCardDetails_DiamondCard(tempdrop);
				break;
			case DropType.COIN:
				coinCard.gameObject.SetActive(true);
				coinCard.GetComponentInChildren<Tweener>().enabled = true;
				ShowCardDetails_CoinCard(tempdrop);
				break;
			case DropType.HERO_OUTLOOK:
				heroOutlookCard.gameObject.SetActive(true);
				heroOutlookCard.GetComponentInChildren<Tweener>().enabled = true;
				ShowCardDetails_HeroOutlookCard(tempdrop);
				break;
			case DropType.WEAPON_OUTLOOK:
				weaponCard.gameObject.SetActive(true);
				weaponCard.GetComponentInChildren<Tweener>().enabled = true;
				ShowCardDetails_WeaponCard(tempdrop);
				break;
		}
		getCards.Remove(tempdrop);
	}




	// 显示英雄卡片里的信息；
	void ShowCardDetails_HeroCard(Drops card)
	{
		// A rarity other than V1, V2 or V3 leaves the card active but with no details filled in;
		// the other ShowCardDetails methods work the same way.
		if (card._cardDropRarity == CardRarity.V1)
		{
			heroCard.ShowCardDetails_Hero(card, Effect_Regular, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V2)
		{
			heroCard.ShowCardDetails_Hero(card, Effect_Rare, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V3)
		{
			heroCard.ShowCardDetails_Hero(card, Effect_Lengend, vfxParent);
		}
	}

	// 显示英雄皮肤卡片里的信息；
	void ShowCardDetails_HeroOutlookCard(Drops card)
	{
		if (card._cardDropRarity == CardRarity.V1)
		{
			heroOutlookCard.ShowCardDetails_HeroOutlook(card, Effect_Regular, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V2)
		{
			heroOutlookCard.ShowCardDetails_HeroOutlook(card, Effect_Rare, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V3)
		{
			heroOutlookCard.ShowCardDetails_HeroOutlook(card, Effect_Lengend, vfxParent);
		}
	}

	// 显示武器卡片里的信息；
	void ShowCardDetails_WeaponCard(Drops card)
	{
		if (card._cardDropRarity == CardRarity.V1)
		{
			weaponCard.ShowCardDetails_Weapon(card, Effect_Regular, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V2)
		{
			weaponCard.ShowCardDetails_Weapon(card, Effect_Rare, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V3)
		{
			weaponCard.ShowCardDetails_Weapon(card, Effect_Lengend, vfxParent);
		}
	}

	// 显示金币卡片里的信息；
	void ShowCardDetails_CoinCard(Drops card)
	{
		if (card._cardDropRarity == CardRarity.V1)
		{
			coinCard.ShowCardDetails_Coin(card, Effect_Regular, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V2)
		{
			coinCard.ShowCardDetails_Coin(card, Effect_Rare, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V3)
		{
			coinCard.ShowCardDetails_Coin(card, Effect_Lengend, vfxParent);
		}
	}

	// 显示钻石卡片里的信息；
	void ShowCardDetails_DiamondCard(Drops card)
	{
		if (card._cardDropRarity == CardRarity.V1)
		{
			diamondCard.ShowCardDetails_Diamond(card, Effect_Regular, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V2)
		{
			diamondCard.ShowCardDetails_Diamond(card, Effect_Rare, vfxParent);
		}
		else if (card._cardDropRarity == CardRarity.V3)
		{
			diamondCard.ShowCardDetails_Diamond(card, Effect_Lengend, vfxParent);
		}
	}






	[SkipRename]
	public void Bttn_CloseCard()
	{
		// Hides all five card views, then shows the next card or the summary. Update also calls
		// this when the one-second timer passes.
		heroCard.gameObject.SetActive(false);
		weaponCard.gameObject.SetActive(false);
		heroOutlookCard.gameObject.SetActive(false);
		coinCard.gameObject.SetActive(false);
		diamondCard.gameObject.SetActive(false);

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_ClosePanel()
	{
		// Does nothing until the summary is showing, so the player cannot leave in the middle of
		// the reveal.
		if (b_ShowSummary)
		{
			ClosePanel();

			// 自动打开下一个蛋；（这里是蛋的专属面板；）；
			if (uipanel_egggroup)
			{
				// In a group, the next egg opens before this popup closes.
				uipanel_egggroup.OpenNextEgg();
			}

			this.GetComponent<Popup>().Close_AutoOpenOtherCanvas();
		}
	}


	[SkipRename]
	public void Bttn_OpenEgg_A()
	{
		// Button version of the crack for this rarity; the other Bttn_OpenEgg methods do the same
		// for theirs. Unlike OpenTheChest, it always goes to ShowNextCard, whatever b_directlyOpen
		// is.
		Egg_A.showEgg.SetActive(false);
		Egg_A.animEgg.SetActive(true);
		Egg_A.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_B()
	{
		Egg_B.showEgg.SetActive(false);
		Egg_B.animEgg.SetActive(true);
		Egg_B.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_C()
	{
		Egg_C.showEgg.SetActive(false);
		Egg_C.animEgg.SetActive(true);
		Egg_C.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_D()
	{
		Egg_D.showEgg.SetActive(false);
		Egg_D.animEgg.SetActive(true);
		Egg_D.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_E()
	{
		Egg_E.showEgg.SetActive(false);
		Egg_E.animEgg.SetActive(true);
		Egg_E.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_A_P()
	{
		Egg_A_P.showEgg.SetActive(false);
		Egg_A_P.animEgg.SetActive(true);
		Egg_A_P.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_A_J()
	{
		Egg_A_J.showEgg.SetActive(false);
		Egg_A_J.animEgg.SetActive(true);
		Egg_A_J.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_B_J()
	{
		Egg_B_J.showEgg.SetActive(false);
		Egg_B_J.animEgg.SetActive(true);
		Egg_B_J.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}

	[SkipRename]
	public void Bttn_OpenEgg_C_J()
	{
		Egg_C_J.showEgg.SetActive(false);
		Egg_C_J.animEgg.SetActive(true);
		Egg_C_J.animEgg.GetComponent<Animation>().enabled = true;

		ShowNextCard();
	}



	// 关闭抽蛋界面；
	public void ClosePanel()
	{
		// Only refreshes the menu tips; Bttn_ClosePanel closes the popup.
		MenuTips.RefreshTips();
	}
}


[System.Serializable]
public class ChestUIBase
{
	/// <summary>
	/// Inspector data for one egg rarity: the still egg, its crack animation, tier images that only
	/// J eggs set, and an optional effect spawned by ShowAnEgg.
	/// </summary>
	public GameObject showEgg;
	public GameObject animEgg;

	public UnityEngine.UI.Image[] tierImgs;

	[SerializeField]
	[Header("------------------不同的蛋，不同的特效")]
	public GameObject vfx;
}

[System.Serializable]
public class CardEffectBase
{
	/// <summary>
	/// The effect handed to the card view for one card rarity.
	/// </summary>
	public GameObject vfx;
}

[System.Serializable]
public class TigerMachineLoot
{
	/// <summary>
	/// Inspector-editable TigerMachine loot entry: image, loot, reward id and type, count, rarity
	/// and a pop-up prefab.
	/// </summary>
	public string name;

	[SerializeField]
	[Header("------- 图片 -------")]
	public Sprite sprite;

	public int loot;
	public int RewardID;
	public RewardType rewardType;
	public int GetNum;
	public TigerMachineRarity rarity;
	public GameObject popPrefab;
}
