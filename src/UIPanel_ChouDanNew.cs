/*
 * Runs a slot-machine style reward draw on a scrolling reel. Paying with coins goes through
 * DeployChou, which swaps the coin panel for the running panel. Once the reel has snapped at least
 * once after Awake, DeployChou arms the machine, waits one second in a coroutine and pulls the
 * lever. The lever rebuilds the reel from weighted random picks and flings the scroller. While the
 * reel slows, a few cells behind the visible one are re-rolled, and the snap callback then grants
 * the landed reward. GameState, b_machineActive and b_switcher carry progress between these
 * callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using CydaLin;
using UnityEngine.Serialization;

public class UIPanel_ChouDanNew : CurrencyChangeBase
{
	public GameObject chestPanel;
	public GameObject helpPanel;
    public GameObject panel_NetworkDisconnect;
    public GameObject panel_purchasPromissionWaiting;
    public GameObject tips_notEnoughDiamond;
    public GameObject tips_notEnoughCoin;

    [SerializeField][Header("------- 灯光特效，分别是点击投币后，点击抽取后，结果显示时 -------")]
    public GameObject machineOpenedFX;
    public GameObject machineRunningFX, machineOverFX;

    [SerializeField][Header("------- 所有的随机内容图片，概率总和是1000！！ -------")]
    public TigerMachineLoot[] allslots;

    [SerializeField][Header("------- 结束时显示的基础特效-------")]
    public GameObject panelReslutRarity_1;

    public GameObject panelReslutRarity_2;
    public GameObject panelReslutRarity_3;
    public GameObject panelReslutRarity_4;

    public AudioSource audioSource;
    public AudioClip[] audioClips;


    public GameObject panelShop;
    /// <summary>
    /// Initializing lasts until the first snap of the reel; after that a draw moves through
    /// InsertCoin, Rolling and GameOver.
    /// </summary>
    private enum GameStateEnum
    {
        Initializing,
        Waiting,
        InsertCoin,
        Rolling,
        GameOver
    }

    private int crrtEggListIndex;
    /// <summary>
    /// Set when a draw is armed and never cleared in this class; ScrollerSnapped only tallies a
    /// result once it is true.
    /// </summary>
    private bool b_machineActive;
    /// <summary>
    /// RewardID of the landed slot, reset to 0 when a new draw is armed; a nonzero value opens the
    /// chest popup in TallyScore's fallback branch.
    /// </summary>
    private int chestspawnerindex;

    public CC_GameManager gamemanager;
    public GameObject anim_GetResult;

    public Transform animTo_Hero, animTo_Wp, animTo_Coin, animTo_Diamond;

	public EnhancedUI.EnhancedScroller.EnhancedScroller _scroller;
	public ScrollRect _scrollerRect;

	public int diamondCost = 3;

	/// <summary>
	/// Insert-coin prompt animation, shown while a draw is armed and hidden at Start or by
	/// HideAnim_InsertCoin.
	/// </summary>
	public Tweener tween_InsertCoin;
	public GameObject LaXiaYaoGan;

	public GameObject Tip_DiamondCost;
	public Text txt_DiamondCost;

	public Button button_CostCoin;
	public Button button_CostDiamond;

    public GameObject panel_InsertCoin;
    public GameObject panel_Running;

	public TigerMachineLoot m_slot;

    /// <summary>
    /// Set true after every tally and false when the result falls to the chest branch.
    /// </summary>
    private bool b_freeThisTime;

    /// <summary>
    /// Text log holding the last lever force, with the scroller content position appended at each
    /// snap.
    /// </summary>
    private string status;


    //当前显示图片的后面第几张开始算概率
    [SerializeField][Header("------- 当前显示图片的后面第几张开始算概率 -------")]
    public int whichNextImageChange = 2;
    //算概率连续选几张
    [SerializeField][Header("------- 算概率连续选几张 -------")]
    public int ChangeNum = 2;
    //老虎机上一共图片的个数
    [SerializeField][Header("------- 老虎机上一共图片的个数 -------")]
    public int slotMaxNum = 6;
    //转动速度临界值
    [SerializeField][Header("------- 转动速度临界值 -------")]
    public float threholdSpeed = 500f;

	public ChouDanSlotController _slotControllers;

	private GameStateEnum _gameState
		;

	private GameStateEnum GameState
	{
		get { return _gameState; }
		set { _gameState = value; }
	}

	/// <summary>
	/// Current reel contents in data-index order; TallyScore reads it with the snapped dataIndex,
	/// so it must stay in step with the sprites shown.
	/// </summary>
	public List<TigerMachineLoot> m_slotList;

	/// <summary>
	/// Range for the random fling force; on iOS both are replaced by the integer iOS fields in
	/// Awake.
	/// </summary>
	public float minVelocity, maxVelocity;
    public int minVelocity_IOS = 2;
    public int maxVelocity_IOS = 2;

	/// <summary>
	/// The huge snap threshold stops the reel snapping during setup, and ScrollerSnapped lowers it
	/// to 50 on the first snap. The buttons are enabled only if the player can afford 200 coins or
	/// 10 diamonds, the same prices TallyScore re-checks after each draw.
	/// </summary>
	void Awake()
    {
        GameState = GameStateEnum.Initializing;
        _scroller.snapVelocityThreshold = 100000;

        _slotControllers.scroller.scrollerSnapped = ScrollerSnapped;
        _slotControllers.scroller.cellViewVisibilityChanged = cellViewVisibilityChanged;

        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));


		if (PlayerSingleton.player_Platform == PlayerPlatform.ios)
		{
			minVelocity = minVelocity_IOS;
			maxVelocity = maxVelocity_IOS;
		}

		button_CostCoin.interactable =  CurrencySingleton.IfEnoughCoin(200);
		button_CostDiamond.interactable = CurrencySingleton.IfEnoughDiamond(10);
        panel_InsertCoin.SetActive(true);
        panel_Running.SetActive(false);
    }

    /// <summary>
    /// Snapping is switched on only here, after Awake has wired the scroller callbacks; every
    /// effect and result panel starts hidden before the first reel is built.
    /// </summary>
    private void Start()
    {
        // turn on scroll snapping after connected to the scroller
        _slotControllers.scroller.snapping = true;

        tween_InsertCoin.enabled = false;
        tween_InsertCoin.gameObject.SetActive(false);
        LaXiaYaoGan.gameObject.SetActive(false);
        machineRunningFX.SetActive(false);
        machineOpenedFX.SetActive(false);
        machineOverFX.SetActive(false);
        panelReslutRarity_1.SetActive(false);
        panelReslutRarity_2.SetActive(false);
        panelReslutRarity_3.SetActive(false);
        panelReslutRarity_4.SetActive(false);
        GetRandomStart();
    }


    /// <summary>
    /// Builds slotMaxNum reel entries from GetDropChance. Hero and weapon fragments take a random
    /// ID from the current cup tier's unlock list, and skins pick from every non-default outlook of
    /// characters that have a prefab. Each pick is copied field by field into a new
    /// TigerMachineLoot, so m_slotList[i] matches sprites[i] when the reel is reloaded.
    /// </summary>
    void GetRandomStart()
    {
        m_slotList = new List<TigerMachineLoot>();
        Sprite[] sprites = new Sprite[slotMaxNum];

        for (int i = 0; i < slotMaxNum; i++)
        {
            TigerMachineLoot loot = GetDropChance();

			if (loot.rewardType == RewardType.英雄碎片)
			{
				int index = UnityEngine.Random.Range(0,gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].UnlockHeroID.Length);
                int id = gamemanager.cupTies[(int) PlayerSingleton.antiplayerbasedata.crrtcuptie].UnlockHeroID[index];
                loot.RewardID = id;
                loot.sprite = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(id)]._characterBase.Avatar;
            }
			else if (loot.rewardType == RewardType.武器碎片)
			{
				int index = UnityEngine.Random.Range(0,gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].UnlockWeaponID.Length);
				int id = gamemanager.cupTies[(int)PlayerSingleton.antiplayerbasedata.crrtcuptie].UnlockWeaponID[index];
                loot.RewardID = id;
                // The sprite is replaced only when the weapon ID maps to a list entry; otherwise
                // the table entry's own sprite is kept.
                if (gamemanager.WeaponIndex_To_ListIndex(id) != -1)
                {
                    loot.sprite = gamemanager.weapons[gamemanager.WeaponIndex_To_ListIndex(id)]._weaponBase.Icon;
                }
            }
			else if(loot.rewardType == RewardType.英雄皮肤)
			{
				List<int> list = new List<int> ();
				//目前所有的皮肤ID = 英雄ID拼接皮肤编号 去掉除了默认皮肤的其他皮肤
				for (int k = 0; k < gamemanager.characters.Count; k++) 
				{
					if (gamemanager.characters [k]._characterBase.prefab != null) 
					{
						// j starts at 1, so outlook 0 of each character is never offered.
						for (int j = 1; j < gamemanager.characters [k]._characterOutlook.Length; j++)
						{
							list.Add (gamemanager.characters [k]._characterOutlook [j].ID);
						}
					}
				} 

				int index = list [UnityEngine.Random.Range (0, list.Count)];
                // Integer division by 100 recovers the hero ID from a skin ID, e.g. 100102 / 100 =
                // 1001.
                int heroid = index / 100;

                int outlooklistindex = gamemanager.OutlookIndex_To_ListIndex(heroid, index);

                loot.RewardID = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(heroid)]._characterOutlook[outlooklistindex].ID;

                loot.sprite = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(heroid)]._characterOutlook[outlooklistindex].Avatar;
			}


			m_slotList.Add(new TigerMachineLoot{RewardID = loot.RewardID,sprite = loot.sprite,name = loot.name,
                GetNum = loot.GetNum, popPrefab = loot.popPrefab, rarity = loot.rarity, rewardType = loot.rewardType});
            sprites[i] = m_slotList[i].sprite;

        }

        _slotControllers.Reload(sprites);

    }

	/// <summary>
	/// Resets the content position and rebuilds the reel, so each spin starts from fresh data.
	/// b_switcher re-arms the one-time re-roll in cellViewVisibilityChanged. The force is negated
	/// before AddVelocity, so the reel always spins the same way, with a magnitude between
	/// minVelocity and maxVelocity.
	/// </summary>
	public void PullLeverButton_OnClick()
	{
        _scrollerRect.content.transform.localPosition = Vector3.zero;
        GetRandomStart();

        b_switcher = true;

        GameState = GameStateEnum.Rolling;


        machineOpenedFX.SetActive(false);
        F_HandleTweenerAnim(false, machineOpenedFX);
        machineRunningFX.SetActive(true);
        F_HandleTweenerAnim(true, machineRunningFX);
        machineOverFX.SetActive(false);
        F_HandleTweenerAnim(false, machineOverFX);


        float force = UnityEngine.Random.Range(minVelocity, maxVelocity);

		status = "Force  " + force;
		_slotControllers.AddVelocity(-1 * force);

	}



	/// <summary>
	/// The first snap after Awake only ends setup: it lowers the snap threshold to 50 so that later
	/// spins snap once they are slow, then moves to Waiting. A snap while Rolling with the machine
	/// armed hands the landed dataIndex to TallyScore. Snaps in any other state only append to
	/// status.
	/// </summary>
	void ScrollerSnapped(EnhancedScroller scroller, int cellIndex, int dataIndex)
	{
		if (GameState == GameStateEnum.Initializing)
		{
            _scroller.snapVelocityThreshold = 50; 
            GameState = GameStateEnum.Waiting;
		}
		else if (GameState == GameStateEnum.Rolling  && b_machineActive)
		{
			//老虎机图标动作完全结束之后
			TallyScore(dataIndex);
		}

		status += "\ncontent  " + scroller.GetComponent<ScrollRect>().content.transform.localPosition;
	}



	//物体生成到viewarea之后判断并且更该图标的数据和显示
	private bool b_switcher;
	/// <summary>
	/// Runs whenever a cell enters or leaves view. Only cells that become visible matter, and only
	/// once the reel speed is at or below threholdSpeed.
	/// </summary>
	private void cellViewVisibilityChanged(EnhancedScrollerCellView cellView)
	{
		if (GameState == GameStateEnum.Initializing)
		{
			return;
		}

		if (cellView.active == false)
		{
		}
		else if (cellView.active == true)
		{
            if (_slotControllers.scroller.Velocity.magnitude <= threholdSpeed)
			{
				//只有速度变慢接近停止的时候 且 停止时图标的index比较满足的时候改变图标数据 不影响下一次游戏
				if (b_switcher == true)
				{
					// Cleared at once, so the re-roll happens a single time per spin.
					b_switcher = false;

                    //改变“当前index数值之后的图标数据”
                    for (int i = 0; i < ChangeNum; i++)
                    {
                        // With dataIndex 1, whichNextImageChange 2, ChangeNum 2 and slotMaxNum 6,
                        // i=0 gives a=-1 → index 5 and i=1 gives a=-2 → index 4. slotMaxNum is
                        // added only once, so the offsets must stay within one reel length.
                        int a = cellView.dataIndex - whichNextImageChange - i;
                        int crrtindex = a >= 0 ? a : slotMaxNum + a;
                        m_slotList[crrtindex] = GetDropChance();
                        // Both m_slotList and the shown cell change together, keeping TallyScore's
                        // lookup by dataIndex in line with the picture.
                        _slotControllers.ResetOneData(crrtindex, m_slotList[crrtindex].sprite);
                    }
				}
			}
		}
	}

    /// <summary>
    /// Weighted pick: r is drawn in [0,1000) and the loot weights are summed in order until the
    /// running total exceeds r. With weights 500, 300, 200 and r = 650, the total reaches 500 (not
    /// above r) and then 800, so entry 1 wins. While achievements[1] progress is below 3, r is
    /// limited to [0,900), so entries lying wholly past a cumulative 900 cannot appear. If no total
    /// exceeds r, entry 0 is returned. The allslots entry itself is returned and is also kept in
    /// m_slot.
    /// </summary>
    private TigerMachineLoot GetDropChance()
    {

        m_slot = allslots[0];
        //select 0~999

        int r = UnityEngine.Random.Range(0, 1000);

        if (AchievementSingleton.achievement.achievements[1].progress.crrt < 3)
        {
            r = UnityEngine.Random.Range(0, 900);
        }

        int a = 0;
		for (int i = 0; i < allslots.Length; i++)
		{
			a += allslots[i].loot;
			if(r < a)
			{
				m_slot = allslots[i];
				break;
			}
		}

        return m_slot;
    }

	/// <summary>
	/// Finishes a spin for the landed dataIndex: it opens the slot's popup, shows the rarity panel,
	/// switches to the finished effects, sets GameOver and restores the coin panel. The reward is
	/// then added by type. Hero, weapon and skin fragments are granted and sent to the server only
	/// when the ID maps to a player-data entry, while coins and diamonds change the currency
	/// directly. Any other type opens the chest popup when RewardID is nonzero. Button states are
	/// re-checked at the end because balances may have changed.
	/// </summary>
	private void TallyScore(int dataIndex)
    {
        m_slot = m_slotList[dataIndex];

        chestspawnerindex = m_slot.RewardID;
        UIMethods.OpenPopUp(m_slot.popPrefab, transform, false);

        //success effect 
        if(m_slot.rarity == TigerMachineRarity.还行)
        {
            panelReslutRarity_1.SetActive(true);
        }
        else if (m_slot.rarity == TigerMachineRarity.小惊喜)
        {
            panelReslutRarity_2.SetActive(true);
        }
        else if (m_slot.rarity == TigerMachineRarity.好棒)
        {
            panelReslutRarity_3.SetActive(true);
        }
        else if (m_slot.rarity == TigerMachineRarity.完美)
        {
            panelReslutRarity_4.SetActive(true);
        }

        machineRunningFX.SetActive(false);
        F_HandleTweenerAnim(false, machineRunningFX);
        machineOverFX.SetActive(true);
        F_HandleTweenerAnim(true, machineOverFX);
       

        LaXiaYaoGan.gameObject.SetActive(false);

        //game end
        GameState = GameStateEnum.GameOver;

        panel_InsertCoin.SetActive(true);
        panel_Running.SetActive(false);

        b_freeThisTime = true;

        // The fly-in effect is closed straight away when there is no network; each branch below
        // tests effect before animating it.
        GameObject effect = UIMethods.OpenPopUp(anim_GetResult, transform.parent, false);
        if(CheckConnectNetwork(true) == false)
        {
            effect.GetComponent<Popup>().Close();
        }

        if (m_slot.rewardType == RewardType.英雄碎片)
        {
            int arrayindex = gamemanager.CharacterIndex_To_ArrayListIndex(m_slot.RewardID);
            if (arrayindex != -1)
            {
                var crrtreward = PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex];
                crrtreward.cfgm += m_slot.GetNum;

                //向服务器发送数据
                gamemanager.rabbitmqclientmanager.WriteHeroInfo(m_slot.RewardID, PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].unlckd, PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].clvl, PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cfgm, PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].cOlkIdx, PlayerGameDataSingleton.antiplayergamedata_hero[arrayindex].usdN);
            }

            //动画飞行
            if (effect)
            {
                int listindex = gamemanager.CharacterIndex_To_ListIndex(m_slot.RewardID);
                if (listindex != -1)
                {
                    effect.GetComponent<UITweenAnimControl>().Initial(_scroller.transform, animTo_Hero, gamemanager.characters[listindex]._characterBase.Icon, m_slot.GetNum);
                }
            }
        }
        else if (m_slot.rewardType == RewardType.武器碎片)
        {
            int arrayindex = gamemanager.WeaponIndex_To_ArrayListIndex(m_slot.RewardID);
            if (arrayindex != -1)
            {
                var crrtreward = PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex];
                crrtreward.cfgm += m_slot.GetNum;
                gamemanager.rabbitmqclientmanager.WriteWeaponInfo(m_slot.RewardID, PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].unlckd, PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].clvl, PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cfgm, PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].cOlkIdx, PlayerGameDataSingleton.antiplayergamedata_weapon[arrayindex].usdN);
            }
            //动画飞行
            if (effect)
            {
                int listindex = gamemanager.WeaponIndex_To_ListIndex(m_slot.RewardID);
                if (listindex != -1)
                {
                    effect.GetComponent<UITweenAnimControl>().Initial(_scroller.transform, animTo_Wp, gamemanager.weapons[listindex]._weaponBase.Icon, m_slot.GetNum);
                }
            }
        }
        else if (m_slot.rewardType == RewardType.金币)
        {
            var crrtreward = CurrencySingleton.antyScurrency;
            crrtreward.coin += m_slot.GetNum;
            if (effect)
            {
                effect.GetComponent<UITweenAnimControl>().Initial(_scroller.transform, animTo_Coin, 1, m_slot.GetNum);
            }
        }
        else if (m_slot.rewardType == RewardType.钻石)
        {
            var crrtreward = CurrencySingleton.antyScurrency;
            crrtreward.diamond += m_slot.GetNum;
            gamemanager.trackingManager.OnRewardDiamond(m_slot.GetNum, "抽蛋");
            if (effect)
            {
                effect.GetComponent<UITweenAnimControl>().Initial(_scroller.transform, animTo_Diamond, 2, m_slot.GetNum);
            }
        }
        else if(m_slot.rewardType == RewardType.再来一次)
        {
        }
        //如果获得的是皮肤的话，检测是否存储在服务器
        else if(m_slot.rewardType == RewardType.英雄皮肤)
        {
            int arrayindex = gamemanager.OutlookIndex_To_ArrayListIndex(m_slot.RewardID);
            if (arrayindex != -1)
            {
                var crrtreward = PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayindex];
                crrtreward.cfgm += m_slot.GetNum;
                gamemanager.rabbitmqclientmanager.WriteSkinInfo(PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayindex].ID, PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayindex].lkd, PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayindex].clvl, PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayindex].cbtln, PlayerGameDataSingleton.antiplayergamedata_heroskin[arrayindex].cfgm);
                //动画飞行
                if (effect)
                {
                    // Here the hero ID is the first four digits of the skin ID, e.g. 100102 →
                    // 1001.
                    int mainid = int.Parse(m_slot.RewardID.ToString().Substring(0, 4));
                    int listindex = gamemanager.CharacterIndex_To_ListIndex(mainid);
                    if (listindex != -1)
                    {
                        int outlooklistindex = gamemanager.OutlookIndex_To_ListIndex(mainid, m_slot.RewardID);
                        effect.GetComponent<UITweenAnimControl>().Initial(_scroller.transform, animTo_Hero, gamemanager.characters[listindex]._characterOutlook[outlooklistindex].Avatar, m_slot.GetNum);
                    }
                }
            }
        }
        else
        {
            b_freeThisTime = false;
            if (chestspawnerindex != 0)
            {
                GameObject crrtchestobj = UIMethods.OpenPopUp(chestPanel, transform.parent, false);
                crrtchestobj.GetComponent<UIPanel_ChestDrop>().ChestSpawnerID = chestspawnerindex;
            }
        }
        button_CostCoin.interactable = CurrencySingleton.IfEnoughCoin(200);
        button_CostDiamond.interactable = CurrencySingleton.IfEnoughDiamond(10);
	}

    [Beebyte.Obfuscator.SkipRename]
	public void BttnClick_OpenCostDiamond()
	{
		if (CurrencySingleton.antyScurrency.diamond >= 10) {
			panel_purchasPromissionWaiting.SetActive (true);
		}
	}

    [Beebyte.Obfuscator.SkipRename]
	public void BttnClick_OpenCostCoin()
	{
		if (CurrencySingleton.antyScurrency.coin >= 200) {
			DeployChou();
		} else {
            UIMethods.OpenPopUp_Tips(tips_notEnoughCoin, null).GetComponent<UITips_NotEnoughCoin>().initials(200, GameProductId.TigerMachine.ToString(), 1, this);
		}
	}

    bool b_switchForGameStartUIInput = true;

	/// <summary>
	/// Does nothing when offline. Both buttons stay disabled until TallyScore re-enables them, so a
	/// second draw cannot start mid-spin. While still Initializing the panels swap but the machine
	/// is not armed, so no spin follows.
	/// </summary>
	public void DeployChou()
	{
        if (! CheckConnectNetwork(true))
        {
            return;
        }

		button_CostCoin.interactable = false;
		button_CostDiamond.interactable = false;

        panel_InsertCoin.SetActive(false);
        panel_Running.SetActive(true);

        if (GameState != GameStateEnum.Initializing)
        {
            if(audioClips.Length >0 && audioSource)
            {
                // Every clip is started at once with PlayOneShot, so they overlap.
                for(int i = 0; i < audioClips.Length;i++)
                {
                    audioSource.PlayOneShot(audioClips[i]);
                }
            }
            WaitingForChouAfterInsertCoin();
        }
	}

    //真正执行等待抽老虎机的协程
    void WaitingForChouAfterInsertCoin()
    {
        // Arms a draw. The InsertCoin state is what lets waitForALittleWhile pull the lever, and
        // the result panels from the last spin are hidden here.
        GameState = GameStateEnum.InsertCoin;



        //提醒投币
        tween_InsertCoin.gameObject.SetActive(true);
        tween_InsertCoin.enabled = true;

        chestspawnerindex = 0;


        machineRunningFX.SetActive(false);
        F_HandleTweenerAnim(false, machineRunningFX);
        machineOpenedFX.SetActive(true);
        F_HandleTweenerAnim(true, machineOpenedFX);
        machineOverFX.SetActive(false);
        F_HandleTweenerAnim(false, machineOverFX);

        panelReslutRarity_1.SetActive(false);
        panelReslutRarity_2.SetActive(false);
        panelReslutRarity_3.SetActive(false);
        panelReslutRarity_4.SetActive(false);

        LaXiaYaoGan.gameObject.SetActive(true);
        StartCoroutine("waitForALittleWhile");

        b_machineActive = true;
    }

    IEnumerator waitForALittleWhile()
    {
        yield return new WaitForSeconds(1);
        // If anything has moved the state away from InsertCoin during the second, the lever is not
        // pulled.
        if(GameState == GameStateEnum.InsertCoin)
        {
            PullLeverButton_OnClick();
        }
    }

    [Beebyte.Obfuscator.SkipRename]
	public void BttnClick_OpenShopPanel()
	{
        UIMethods.OpenPopUp(panelShop, transform.parent, false).GetComponent<UIPanel_ShopMain>().ForceOpen(1, 0);
	}

    public void HideAnim_InsertCoin()
    {
        tween_InsertCoin.enabled = false;
        tween_InsertCoin.gameObject.SetActive(false);
    }


    //播放或者暂停某物体身上的Tweener脚本及其子物体中的tweener脚本
    private void F_HandleTweenerAnim(bool play, GameObject parent)
    {
        // GetComponentsInChildren also returns the parent's own Tweener; every one found is
        // enabled or disabled to match play.
        Tweener[] all = parent.GetComponentsInChildren<Tweener>();
        if (all != null)
        {
            for (int i = 0; i < all.Length; i++)
            {
                all[i].enabled = play;
            }
        }
    }



    /// <summary>
    /// Returns false when Unity reports no reachability. The disconnect popup appears only if its
    /// prefab is set and showtip is true.
    /// </summary>
    private bool CheckConnectNetwork(bool showtip = true)
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (panel_NetworkDisconnect && showtip)
            {
                UIMethods.OpenPopUp(panel_NetworkDisconnect, null);
            }
            return false;
        }
        else
            return true;
    }

}
