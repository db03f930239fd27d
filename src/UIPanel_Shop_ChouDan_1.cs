/*
 * Runs a slot-machine draw that hands out loot from weighted tables, using either the standard
 * table or the diamond table. StartToDrop stores the game manager and calls DeployChou, which
 * builds ten candidate reward groups, loads their icons into the scroller and starts lights and
 * sound, then spins the reel after one second. As the reel slows, cellViewVisibilityChanged turns
 * on snapping. The snap callback then takes the group at the snapped data index, and TallyScore
 * opens its rewards. The Rolling and GameOver transitions each check the current _gameState first.
 */
using System.Collections;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using CydaLin;

public class UIPanel_Shop_ChouDan_1 : MonoBehaviour
{
    public enum GameStateEnum
    {
        Initializing = 0,
        Waiting = 1,
        InsertCoin = 2,
        Rolling = 3,
        GameOver = 4
    }

    /// <summary>
    /// Sets the number of rewards per draw; GetDropChance fills m_slotGrp at indices 0 to
    /// m_GroupNum-1, and a value of 6 with diamonds triggers the rare-reward guarantee.
    /// </summary>
    public int m_GroupNum = 1;

    public UIPanel_ShopChouDan panel_chouDanMain;

    [Header("------- 花费金币的掉落，概率总和是1000！！ -------")]
    [SerializeField]
    public TigerMachineLoot[] allslots;

    [Header("------- 花费钻石的掉落，概率总和是1000！！ -------")]
    [SerializeField]
    public TigerMachineLoot[] allslots_diamond;

    public ScrollRect _scrollerRect;

    public ChouDanSlotController _slotControllers;

    public EnhancedScroller _scroller;

    /// <summary>
    /// A shared buffer that GetDropChance writes into and returns; TallyScore later points it at
    /// the winning group.
    /// </summary>
    public TigerMachineLoot[] m_slotGrp;

    /// <summary>
    /// Holds ten candidate groups, one per reel entry; the snapped data index selects which one is
    /// awarded.
    /// </summary>
    public List<TigerMachineLoot[]> m_slotGrpList;

    public AudioSource audioSource;

    public AudioClip[] audioClips;

    public GameObject panel_NetworkDisconnect;

    [Header("------- 灯光特效，分别是点击投币后，点击抽取后，结果显示时 -------")]
    [SerializeField]
    public GameObject machineOpenedFX;

    public GameObject machineRunningFX;

    public GameObject machineOverFX;

    public GameObject LaXiaYaoGan;

    public GameObject chestPanel;

    public GameObject eggGroupPanel;

    public GameStateEnum _gameState;

    private CC_GameManager gamemanager;

    private bool b_machineActive;

    /// <summary>
    /// Ends up holding the reward ID of the last slot tallied, which the single-reward branch
    /// passes to the chest popup.
    /// </summary>
    private int chestspawnerindex;

    private bool b_switcher;

    private void Start()
    {
        _gameState = GameStateEnum.Waiting;
        _slotControllers.scroller.cellViewVisibilityChanged = cellViewVisibilityChanged;
        _scroller.scrollerSnapped = ScrollerSnapped;
    }

    /// <summary>
    /// The diamond guarantee branch reads gamemanager, so StartToDrop must have set it first.
    /// </summary>
    public void GetRandomStart(bool costdiamond = false)
    {
        m_slotGrp = new TigerMachineLoot[m_GroupNum];
        m_slotGrpList = new List<TigerMachineLoot[]>();
        List<Sprite[]> spriteGroups = new List<Sprite[]>();
        for (int i = 0; i < 10; i++)
        {
            TigerMachineLoot[] drops = GetDropChance(m_GroupNum, costdiamond);
            // Entries are copied field by field because GetDropChance returns the shared m_slotGrp
            // holding pool objects. Without the copy, every group would share those objects, and
            // the RewardID change below would alter the loot table itself.
            TigerMachineLoot[] group = new TigerMachineLoot[drops.Length];
            for (int j = 0; j < drops.Length; j++)
            {
                group[j] = new TigerMachineLoot
                {
                    RewardID = drops[j].RewardID,
                    sprite = drops[j].sprite,
                    name = drops[j].name,
                    GetNum = drops[j].GetNum,
                    popPrefab = drops[j].popPrefab,
                    rarity = drops[j].rarity,
                    rewardType = drops[j].rewardType
                };
            }
            // Six-slot diamond draws guarantee a reward ID of 300 or more. If none rolled, one
            // random slot becomes ID 400 with that chest's icon and keeps its other fields.
            if (m_GroupNum == 6 && costdiamond)
            {
                bool lacksRareReward = true;
                for (int k = 0; k < group.Length; k++)
                {
                    if (group[k].RewardID >= 300)
                    {
                        lacksRareReward = false;
                        break;
                    }
                }
                if (lacksRareReward)
                {
                    int slotIndex = Random.Range(0, group.Length);
                    group[slotIndex].RewardID = 400;
                    group[slotIndex].sprite = gamemanager.chestSpawnInDifference[gamemanager.ChestID_To_EggListIndex(400)].Icon;
                }
            }
            m_slotGrpList.Add(group);
            Sprite[] sprites = new Sprite[group.Length];
            for (int l = 0; l < group.Length; l++)
            {
                sprites[l] = group[l].sprite;
            }
            spriteGroups.Add(sprites);
        }
        _slotControllers.ReloadGroup(spriteGroups);
    }

    public void StartToDrop(CC_GameManager manager, bool costdiamond)
    {
        gamemanager = manager;
        DeployChou(costdiamond);
        gamemanager.trackingManager.CustomEvent_DailyTiggerMachine(m_GroupNum);
    }

    public void DeployChou(bool costdiamond)
    {
        if (!CheckConnectNetwork())
        {
            return;
        }
        if (_gameState == GameStateEnum.Initializing)
        {
            return;
        }
        _scrollerRect.content.transform.localPosition = Vector3.zero;
        GetRandomStart(costdiamond);
        if (audioClips.Length > 0 && (bool)audioSource)
        {
            for (int i = 0; i < audioClips.Length; i++)
            {
                audioSource.PlayOneShot(audioClips[i]);
            }
        }
        _gameState = GameStateEnum.InsertCoin;
        chestspawnerindex = 0;
        machineRunningFX.SetActive(value: false);
        F_HandleTweenerAnim(play: false, machineRunningFX);
        machineOpenedFX.SetActive(value: true);
        F_HandleTweenerAnim(play: true, machineOpenedFX);
        machineOverFX.SetActive(value: false);
        F_HandleTweenerAnim(play: false, machineOverFX);
        LaXiaYaoGan.gameObject.SetActive(value: true);
        // Snapping stays off during the spin; cellViewVisibilityChanged turns it back on once the
        // reel slows.
        _scroller.snapping = false;
        StartCoroutine("waitForALittleWhile");
        // ScrollerSnapped tallies a snap only while this is set, and nothing in this class clears
        // it.
        b_machineActive = true;
    }

    private IEnumerator waitForALittleWhile()
    {
        yield return new WaitForSeconds(1f);
        if (_gameState == GameStateEnum.InsertCoin)
        {
            _gameState = GameStateEnum.Rolling;
            machineOpenedFX.SetActive(value: false);
            F_HandleTweenerAnim(play: false, machineOpenedFX);
            machineRunningFX.SetActive(value: true);
            F_HandleTweenerAnim(play: true, machineRunningFX);
            machineOverFX.SetActive(value: false);
            F_HandleTweenerAnim(play: false, machineOverFX);
            // A negative velocity between 5041 and 6051 randomizes where the reel stops.
            float vel = Random.Range(5041f, 6051f);
            _slotControllers.AddVelocity(-1f * vel);
        }
    }

    /// <summary>
    /// A snap during Initializing ends setup with a threshold of 50. A snap during Rolling ends the
    /// draw and awards the group at dataIndex.
    /// </summary>
    private void ScrollerSnapped(EnhancedScroller scroller, int cellIndex, int dataIndex)
    {
        if (_gameState == GameStateEnum.Initializing)
        {
            _scroller.snapVelocityThreshold = 50f;
            _gameState = GameStateEnum.Waiting;
        }
        else if (_gameState == GameStateEnum.Rolling)
        {
            _gameState = GameStateEnum.GameOver;
            if (b_machineActive)
            {
                TallyScore(dataIndex);
            }
        }
    }

    private void cellViewVisibilityChanged(EnhancedScrollerCellView cellView)
    {
        // Runs each time a cell's visibility changes. Once the reel speed drops to 600 or below
        // while Rolling, snapping is enabled so the reel settles on a cell.
        if (_gameState == GameStateEnum.Rolling && _slotControllers.scroller.Velocity.magnitude <= 600f)
        {
            _scroller.snapping = true;
        }
    }

    private void TallyScore(int dataIndex)
    {
        panel_chouDanMain.ShowButtons();
        m_slotGrp = m_slotGrpList[dataIndex];
        // Daily mission 5 is advanced by the number of rewards in the draw.
        DailyMissionSingleton.Check_DailyMission_Shared(5, gamemanager.rabbitmqclientmanager, m_slotGrp.Length);
        int[] rewardIds = new int[m_slotGrp.Length];
        for (int i = 0; i < m_slotGrp.Length; i++)
        {
            chestspawnerindex = m_slotGrp[i].RewardID;
            UIMethods.OpenPopUp(m_slotGrp[i].popPrefab, base.transform);
            rewardIds[i] = chestspawnerindex;
            machineRunningFX.SetActive(value: false);
            F_HandleTweenerAnim(play: false, machineRunningFX);
            machineOverFX.SetActive(value: true);
            F_HandleTweenerAnim(play: true, machineOverFX);
            LaXiaYaoGan.gameObject.SetActive(value: false);
        }
        // A single reward goes to the chest drop popup with its ID, while several go to the egg
        // group popup as an ID array.
        if (m_slotGrp.Length == 1)
        {
            if (chestspawnerindex == 100)
            {
                DailyMissionSingleton.Check_DailyMission_Shared(5, gamemanager.rabbitmqclientmanager, 1);
            }
            UIPanel_ChestDrop chestDrop = UIMethods.OpenPopUp(chestPanel).GetComponent<UIPanel_ChestDrop>();
            chestDrop.ChestSpawnerID = chestspawnerindex;
        }
        else
        {
            UIMethods.OpenPopUp(eggGroupPanel).GetComponent<UIPanel_EggGroup>().Initial(rewardIds, gamemanager);
        }
    }

    /// <summary>
    /// Each slot rolls 0 to 999, or 0 to 899 while achievement 1's progress is below 3, and takes
    /// the first entry whose running weight total exceeds the roll. With weights 500, 300 and 200,
    /// a roll of 650 passes 500 and stops at 800, picking the second entry. If the totals never
    /// pass the roll, the slot keeps pool[0].
    /// </summary>
    private TigerMachineLoot[] GetDropChance(int num, bool costdiamond)
    {
        TigerMachineLoot[] pool = allslots;
        if (costdiamond)
        {
            pool = allslots_diamond;
        }
        for (int i = 0; i < num; i++)
        {
            m_slotGrp[i] = pool[0];
            int roll = Random.Range(0, 1000);
            if ((int)AchievementSingleton.achievement.achievements[1].progress.crrt < 3)
            {
                roll = Random.Range(0, 900);
            }
            int cumulative = 0;
            foreach (TigerMachineLoot tigerMachineLoot in pool)
            {
                cumulative += tigerMachineLoot.loot;
                if (roll < cumulative)
                {
                    m_slotGrp[i] = tigerMachineLoot;
                    break;
                }
            }
        }
        return m_slotGrp;
    }

    /// <summary>
    /// Returns false when the device reports no internet reachability, opening the disconnect popup
    /// if one is set and showtip is true; DeployChou stops on false.
    /// </summary>
    private bool CheckConnectNetwork(bool showtip = true)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if ((bool)panel_NetworkDisconnect && showtip)
            {
                UIMethods.OpenPopUp(panel_NetworkDisconnect);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Enables or disables every Tweener found under parent, which starts or stops that effect's
    /// tweens.
    /// </summary>
    private void F_HandleTweenerAnim(bool play, GameObject parent)
    {
        Tweener[] tweeners = parent.GetComponentsInChildren<Tweener>();
        if (tweeners != null)
        {
            for (int i = 0; i < tweeners.Length; i++)
            {
                tweeners[i].enabled = play;
            }
        }
    }
}
