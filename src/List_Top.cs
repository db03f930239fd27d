/*
 * Starts the game when the scene loads: Awake applies the Inspector settings held here to global
 * singletons and to freshly created service objects. It may show a fast-login panel, records the
 * version, sets the IO key, and spawns a RabbitMQClient if none exists. If no CC_GameManager
 * exists, it creates one, attaches logging and payment SDK components, and has every List_
 * component push its data into it. It then copies flags into the player, gameplay and controller
 * singletons and may load local data. If a CC_GameManager already exists, that setup is skipped,
 * but the version, key, chat and sleep settings still apply.
 */
using UnityEngine;
using System;

public class List_Top : MonoBehaviour {
	[SerializeField][Header("------------------ ！！！！！ 游戏当前版本号，每次上线必须要确认这个！！！！！")]
	public string m_VersionCode;
	[SerializeField][Header("—————— 是否使用第三方sdk登录——————")]
	public bool b_useThirdSDK;
	[SerializeField][Header("—————— 选择支付渠道 ——————")]
	public PayChannel m_PayChannel;
	[SerializeField][Header("—————— 选择用户登录渠道，暂时没用呢 ——————")]
	public AccountType m_UserChannel;
	public SignType m_SignType;
	
	[SerializeField][Header("————— 是否打印第三方debug信息，正式上线要关掉——————")]
	public bool b_debugMessageFromSDK;
	
	[SerializeField][Header("————— 是否支付作弊，正式上线要关掉——————")]
	public bool b_debugCostForSDK;
	
	[SerializeField][Header("————— 苹果内购，是否开启Sandbox，正式上线要关掉！——————")]
	public bool b_Sandbox;
	
	[SerializeField][Header("————— 是否开启日志打印！——————")]
	public bool b_DebugLog;
	
	[SerializeField][Header("————— 是否开启屏幕日志打印！——————")]
	public bool b_DebugOnScreen;
	
	
    [SerializeField][Header("—————————————— 初始化RabbitMQ使用的——————————————")]
    public GameObject rabbitmqprefab;
	
    [SerializeField][Header("—————————————— 初始化GameManager使用的——————————————")]
    public CC_GameManager gamemanagerprefab;
	public List_Achievement List_Achievement;
	public List_CharacterSkill List_CharacterSkill;
	public List_Boss List_Boss;
	public List_Chest List_Chest;
	public List_CupTie List_CupTie;
	public List_Exp List_Exp;
	public List_WeaponUpgrade List_WeaponUpgrade;
	public List_BattleField List_BattleField;
	public List_ObjectPoolManager List_ObjectPoolManager;
	public List_PlayerAvatar List_PlayerAvatar;
	public List_RandomShop List_RandomShop;
	public List_CurrencyShop List_CurrencyShop;
	public List_GameText List_GameText;
	public List_Promotions List_Promotions;
	public List_UpgradableControl List_UpgradableControl;
	public List_JJCReward List_JJCReward;
	public List_Outlook List_Outlook;
	public List_AIManager List_AIManager;
	public List_SignUp List_SignUp;
	public List_DailyMission List_DailyMission;
	
	public GameObject chatManager;
	public RandomEggDropNum RandomEggDropNum;
	
	public string JsonKey;
	
	public bool enableNewPlayerGuide;
	public bool enableCheatStartNewPlayerGuide;
	public bool enablePhotonChat;
    public bool enableIAP;
    public bool unlockAllHeroAndWeapon;
	public bool dataSaveOnLocal;
	public bool dataSaveOnServe;
	public bool b_autoSwitchWeapon;
	public bool b_autoSelectTarget;
	public bool enableCheat = true;
	public bool enableCheatDate = true;
	/// <summary>
	/// Awake reads this with DateTime.Parse under the device culture, so a text that culture cannot
	/// parse throws when enableCheatDate is on.
	/// </summary>
	public string cheatTodayDate = "2015/07/01 12:00:00 AM";
	public bool b_loadDataWithOld;
	public bool b_enableWatchMode;
	public bool b_openFastLogin;
	public bool b_enableCameraAutoFollow;
	
	public GameObject panel_FastLogin;
	private CC_GameManager gamemanager;
	
	void Awake(){
		SystemSingleton.GetResolution();
		
		if(b_openFastLogin){
			// This needs an active object named Canvas with a Canvas component, or the lookup
			// fails before the panel is parented.
			Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
			GameObject go_fastlogin = Instantiate(panel_FastLogin) as GameObject;
			go_fastlogin.SetActive(true);
			// The panel is active but scaled to zero, so its scripts run while it stays invisible.
			go_fastlogin.transform.localScale = Vector3.zero;
			go_fastlogin.transform.SetParent(canvas.transform,false);
		}

		ServerSingleton.m_version = m_VersionCode;
		// If the string returned by FormString_LeaveNumbers is empty, not numeric or beyond int
		// range, int.Parse throws and the rest of Awake is skipped.
		ServerSingleton.m_versionId = int.Parse(PublicFunctions.FormString_LeaveNumbers(m_VersionCode));
		
		IOHelper.key = JsonKey;
		chatManager.SetActive(enablePhotonChat);

		// The cast uses UnityEngine.Object's bool conversion, true only for a found object that is
		// not destroyed.
		if(!(bool)FindObjectOfType(typeof(RabbitMQClient))){
            Instantiate(rabbitmqprefab);
        }
        
        // All setup in this block applies only to a manager created here; an existing manager
        // keeps its own state and ignores these settings.
        if(!(bool)FindObjectOfType(typeof(CC_GameManager))){
            CC_GameManager go_gamemanager = Instantiate(gamemanagerprefab) as CC_GameManager;

            if(b_DebugLog){
                (go_gamemanager as CC_GameManager).gameObject.AddComponent<Debug_Outlog>();
			}
            // Both flags are checked because Debug_Outlog exists only when b_DebugLog added it;
            // otherwise GetComponent would find nothing.
            if(b_DebugOnScreen && b_DebugLog){
                (go_gamemanager as CC_GameManager).gameObject.GetComponent<Debug_Outlog>().b_DebugOnScreen = true;
            }
			
			if(b_useThirdSDK){
				// Any other PayChannel adds no SDK component, so sdkmain keeps the prefab's value
				// and the check below decides whether InitialSDK runs.
				switch(m_PayChannel){
				case PayChannel.HaoXin:
		            go_gamemanager.sdkmain = (go_gamemanager as CC_GameManager).gameObject.AddComponent<HaoXinMain> ();
					break;
				case PayChannel.m4399:
		            go_gamemanager.sdkmain = (go_gamemanager as CC_GameManager).gameObject.AddComponent<m4399Main> ();
					break;
				case PayChannel.YiJie:
		            go_gamemanager.sdkmain = (go_gamemanager as CC_GameManager).gameObject.AddComponent<YiJieMain> ();
					break;
				default:
					break;
				}
				
	            if(go_gamemanager.sdkmain){
					(go_gamemanager.sdkmain).InitialSDK(b_debugMessageFromSDK);
	            }
			}
			
			// The flag is always copied, but the cheat clock values are set only when it is on.
			GamePlaySingleton.enableCheatTime = enableCheatDate;
			if(enableCheatDate){
	            GameTimeSingleton.cheatNow = DateTime.Parse(cheatTodayDate);
	            GameTimeSingleton.cheatToday = DateTime.Parse(cheatTodayDate);
			}
            go_gamemanager.RandomEggDropNum = RandomEggDropNum;
			
			// Each List_ component copies its Inspector data into the new manager;
			// List_ObjectPoolManager, for example, passes on its pool arrays and pool switches.
			List_Achievement.InitialGamemanager(go_gamemanager);
            List_CharacterSkill.InitialGamemanager(go_gamemanager);
            List_WeaponUpgrade.InitialGamemanager(go_gamemanager);
            List_Boss.InitialGamemanager(go_gamemanager);
            List_Chest.InitialGamemanager(go_gamemanager);
            List_CupTie.InitialGamemanager(go_gamemanager);
            List_Exp.InitialGamemanager(go_gamemanager);
            List_BattleField.InitialGamemanager(go_gamemanager);
            List_ObjectPoolManager.InitialGamemanager(go_gamemanager);
            List_PlayerAvatar.InitialGamemanager(go_gamemanager);
            List_RandomShop.InitialGamemanager(go_gamemanager);
            List_CurrencyShop.InitialGamemanager(go_gamemanager);
            List_GameText.InitialGamemanager(go_gamemanager);
            List_Promotions.InitialGamemanager(go_gamemanager);
            List_JJCReward.InitialGamemanager(go_gamemanager);
            List_Outlook.InitialGamemanager(go_gamemanager);
            List_AIManager.InitialGamemanager(go_gamemanager);
			List_SignUp.InitialGamemanager(go_gamemanager);
			List_DailyMission.InitialGamemanager(go_gamemanager);
			// What the player saved on this device: controls, help tip and mode clicks, arena rankings, battle history.
			ControllerSingleton.GetMustInfo();
			PlayerGuideSingleton.GetMustInfo();
			RankingSingleton.GetMustInfo();
			BattleRecordSingleton.GetMustInfo();
			
            PlayerSingleton.m_PayChannel = m_PayChannel;
            PlayerSingleton.m_UserChannel = m_UserChannel;
            PlayerSingleton.m_SignType = m_SignType;
            PlayerSingleton.b_debugCostForSDK = b_debugCostForSDK;

            GamePlaySingleton.enablePhotonChat = enablePhotonChat;
			// List_UpgradableControl gets no InitialGamemanager call; only its color_level is read
			// here.
			GamePlaySingleton.color_level = List_UpgradableControl.color_level;

            GamePlaySingleton.enableCheat = enableCheat;
            GamePlaySingleton.enableNewPlayerGuide = enableNewPlayerGuide;
            GamePlaySingleton.enableCheatStartNewPlayerGuide = enableCheatStartNewPlayerGuide;
            GamePlaySingleton.enableIAP = enableIAP;
			GamePlaySingleton.loadDataWithOld = b_loadDataWithOld;
			GamePlaySingleton.b_enableWatchMode = b_enableWatchMode;

            PlayerSingleton.b_Sandbox = b_Sandbox;
            PlayerSingleton.b_useThirdSDK = b_useThirdSDK;
			
			PlayerSingleton.b_SaveOnLocal = dataSaveOnLocal;
			PlayerSingleton.b_SaveOnServer = dataSaveOnServe;
			
            ControllerSingleton.autoSwitchWeapon = b_autoSwitchWeapon;
			// The saved setting is loaded first, so when enableCheat is on, the assignment below
			// replaces it with b_autoSelectTarget; otherwise the loaded value stays.
			ControllerSingleton.LoadAutoSelectTarget();
            ControllerSingleton.b_CameraAutoFollow = b_enableCameraAutoFollow;
			if(enableCheat) ControllerSingleton.autoSelectTarget = b_autoSelectTarget;
			
			// This runs last, after the lists, save flags and singletons are set, and only when
			// local saving is enabled.
			if(dataSaveOnLocal) go_gamemanager.GetLocalData(unlockAllHeroAndWeapon);
        }
		// This is set on every Awake, even when the manager already existed, so the screen never
		// dims while the game runs.
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
	}
}
