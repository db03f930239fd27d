/*
 * Drives the in-match control panel. Every frame it redraws the weapon slots, the hero-skill
 * icons, the roll cooldown, the skill cooldown, the charge progress and the ammo and reload state.
 * It also turns touch buttons and the keys 1, 2, 3, F and Space into weapon switches, firing,
 * rolls and skill casts. Each action goes to whichever player root exists,
 * GamePlaySingleton.mainplayerroot or m_baseRootManager, and several handlers act on both when
 * both are present. InitialWeaponIcons caches the weapon, skill and game-manager references that
 * Refresh and the handlers read. In escape matches the panel mirrors carried hero-skill items, and
 * while a loot box is open the slot buttons move items into that box.
 */
using UnityEngine;
using UnityEngine.UI;
using Qualara.GamePlay.Escape;

public class UIPanel_Menu : MonoBehaviour {

	/// <summary>
	/// Radial overlay on the roll button; Refresh fills it with the share of the roll cooldown
	/// still left and hides it once the cooldown is over.
	/// </summary>
	public UnityEngine.UI.Image rollingCD;
	/// <summary>
	/// Absolute Time.time at which rolling becomes possible again, set by ShowRollCD to now plus
	/// rollingCDTime.
	/// </summary>
	private float rollingCDtimer;
	public float rollingCDTime = 10f;
	/// <summary>
	/// Roll gate: ShowRollCD consumes it and Refresh sets it back once Time.time reaches
	/// rollingCDtimer.
	/// </summary>
	private bool b_enableRoll = true;

	/// <summary>
	/// Refresh puts this sprite on a slot's ammo fill image when that slot becomes the current
	/// weapon, and the deselected sprite when it stops being current.
	/// </summary>
	public Sprite sprite_Selectedweapon;
	public Sprite sprite_DeSelectedweapon;

	public GameObject panel_SkillGroup;
	/// <summary>
	/// Per-slot widgets for the escape-mode hero-skill items, indexed like
	/// PUNSingleton.esp_TakingHeroSkillList and filled by EscapeGP_RefreshHeroSkill.
	/// </summary>
	public Image[] imgs_HeroSkillIcon;
	public Text[] txt_HeroSkillNum;
	public GameObject[] panel_BigSkill;

	/// <summary>
	/// Per-weapon-slot widgets; index i in each array belongs to weapon i of the active weapon
	/// source, so each array needs an entry for every slot that Refresh and InitialWeaponIcons
	/// walk.
	/// </summary>
	public GameObject[] weaponUI;
	public Image[] UI_WeaponIcon;
	public Slider[] UI_AmmoStatus;
	public Image[] UI_AmmoStatusFillImg;
	public Text[] txt_AmmoNum;
	public Text[] txt_CountDown;
	public GameObject[] panel_Reloading;
	public CydaLin.Tweener[] tweener_Reloaded;
	/// <summary>
	/// Per-slot flag that a reload was seen, used to replay the reloaded tween once when the reload
	/// ends; it has three entries, so at most three weapon slots can be refreshed.
	/// </summary>
	private bool[] b_inReloading = new bool[3];

	public GameObject button_HeroSkill;
	public GameObject panel_ChargingSkillPower;
	public GameObject panel_ChargeFullButton;
	/// <summary>
	/// Skill-point pips: bttn_skillPoints shows how many tiers exist (maxLevel) and img_skillPoint
	/// how many are filled (crrtPointTier).
	/// </summary>
	public GameObject[] bttn_skillPoints;
	public Image[] img_skillPoint;
	public Image heroSkillIconChargeFull;
	public Image progress_Charging;
	public Image heroSkillIcon;
	public Image heroSkillIconCD;

	/// <summary>
	/// Weapon source for the mainplayerroot player; weaponLauncherGroup plays the same part for the
	/// m_baseRootManager player, and Refresh and the fire handlers use whichever is set.
	/// </summary>
	WeaponController weaponcontroller;
	BaseWeaponLauncherGroup weaponLauncherGroup;
	/// <summary>
	/// When null, skill reads and casts fall back to
	/// GamePlaySingleton.m_baseRootManager.skillController without a null check on that root, so
	/// one of the two must exist.
	/// </summary>
	CharacterSkillHandler skillhandler;
	/// <summary>
	/// Set by Inz and cleared by InitialWeaponIcons when no usable weapon source is found.
	/// </summary>
	bool initialized;
	UI_PUNMainMessage uimessage;
	CC_GameManager gamemanager;

	/// <summary>
	/// Counts consecutive presses of one gun button: pressing any gun button zeroes the other two
	/// counters, and a counter restarts at zero whenever PopWeaponFireTips returns true for it.
	/// </summary>
	int clicknum_GunBttn1;
	int clicknum_GunBttn2;
	int clicknum_GunBttn3;

	/// <summary>
	/// Only raises the flag; Update calls it on any frame where the flag is down.
	/// </summary>
	public void Inz(){
		initialized = true;
	}

	/// <summary>
	/// Gathers the references the panel needs and sets up the static parts of the HUD.
	/// weaponcontroller, skillhandler and gamemanager are looked up only while still unset.
	/// weaponLauncherGroup is read again on every call in which m_baseRootManager exists.
	/// </summary>
	public void InitialWeaponIcons(){
		uimessage = (UI_PUNMainMessage)FindObjectOfType (typeof(UI_PUNMainMessage));

		// The hero-skill item group is shown only in Escape_ChickenDinner matches.
		panel_SkillGroup.SetActive (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner);

		// In the scene with this exact name, the hero-skill button and the charging panel are
		// hidden.
		bool isTutorial = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "PVE_normal_JiaoCheng";
		button_HeroSkill.SetActive (!isTutorial);
		panel_ChargingSkillPower.SetActive (!isTutorial);

		if (!weaponcontroller) {
			if (GamePlaySingleton.mainplayerroot)
				weaponcontroller = GamePlaySingleton.mainplayerroot.weaponhandler.weaponcontroller;
		}
		if (GamePlaySingleton.m_baseRootManager)
			weaponLauncherGroup = GamePlaySingleton.m_baseRootManager.weaponController.m_weaponcontrollerGrp;
		
		if (!skillhandler) {
			if (GamePlaySingleton.mainplayerroot) {
				skillhandler = GamePlaySingleton.mainplayerroot.characterskillhandler;
			}
		}

		if (!gamemanager)
			gamemanager = (CC_GameManager)FindObjectOfType (typeof(CC_GameManager));

		// A source counts only if the controller is present, or the launcher group is present with
		// at least one weapon; with neither, no icon is set up.
		if (!weaponcontroller && (!weaponLauncherGroup || weaponLauncherGroup.WeaponLists.Length==0)) {
			initialized=false;
			return;
		}



		// Escape_ChickenDinner matches take their loadout from esp_TakingWeaponList instead of
		// takingWeaponList; weaponUI and UI_WeaponIcon need at least as many entries as the chosen
		// array.
		TakingWeaponAttribute[] takingWeapons = PUNSingleton.takingWeaponList.ToArray ();
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Escape_ChickenDinner) {
			takingWeapons = PUNSingleton.esp_TakingWeaponList;
		}
		if (takingWeapons!=null) {
			for (int i=0; i<takingWeapons.Length; i++) {
				weaponUI [i].SetActive (false);
				// An ObIndex of 0 marks an empty slot, which stays hidden. A non-empty slot is
				// shown even when WeaponIndex_To_ListIndex returns -1, and then its icon sprite is
				// left as it was.
				if (takingWeapons [i].ObIndex != 0) {
					weaponUI [i].SetActive (true);

					if (gamemanager.WeaponIndex_To_ListIndex (takingWeapons [i].ObIndex) != -1) {
						UI_WeaponIcon [i].sprite = (Sprite)gamemanager.weapons [gamemanager.WeaponIndex_To_ListIndex (takingWeapons [i].ObIndex)]._weaponBase.Icon; 
					}
				}
			}
		}
			



		// Starts white; Refresh greys the icon while crrtPointTier is 0.
		heroSkillIcon.color = Color.white;
		// The normal skill icon is replaced only when the hero defines one, while the charge-full
		// icon below is always assigned.
		if (gamemanager.characters [gamemanager.CharacterIndex_To_ListIndex (PUNSingleton.ObtakingHero)]._characterBase.SkillIcon) {
			heroSkillIcon.sprite = (Sprite)gamemanager.characters [gamemanager.CharacterIndex_To_ListIndex (PUNSingleton.ObtakingHero)]._characterBase.SkillIcon;
		}

		// Allows a roll right away even if rollingCDtimer is still in the future; the overlay
		// keeps following that timer in Refresh.
		b_enableRoll = true; 

		// Filled pips start hidden; Refresh turns on as many as crrtPointTier.
		for (int i = 0; i < img_skillPoint.Length; i++) {
			img_skillPoint [i].gameObject.SetActive (false);
		}

		heroSkillIconChargeFull.sprite = (Sprite)gamemanager.characters [gamemanager.CharacterIndex_To_ListIndex (PUNSingleton.ObtakingHero)]._characterBase.BigSkillIcon;

		// One pip button per charge tier: with maxLevel 3 and five buttons, buttons 0 to 2 are
		// active and 3 and 4 are hidden.
		int maxLevel =(skillhandler==null)? GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.maxLevel : skillhandler.antichargeFullSkillBase.maxLevel;
		for (int i = 0; i < bttn_skillPoints.Length; i++) {

			if (i < maxLevel)
				bttn_skillPoints [i].SetActive (true);
			else
				bttn_skillPoints [i].SetActive (false);
		}
	}

	void Update () {
		// Nothing in the panel updates while there is no match status.
		if (PUNSingleton.multipleGameStatus == FightingGameStatus.NONE)
			return;

		// While the flag is false, this frame only sets it again and does nothing else. So when
		// InitialWeaponIcons clears it when neither weapon source exists, the refresh pauses for just
		// one Update.
		if (!initialized) {
			Inz ();
			return;
		}

		KeyboardControl ();
		Refresh ();
	}

	/// <summary>
	/// Keys mirror the touch buttons: 1 to 3 press and release the gun buttons with manual firing,
	/// F rolls, and Space casts the hero skill.
	/// </summary>
	void KeyboardControl(){
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			Bttn_Gun1 (true);
		}
		if(Input.GetKeyUp(KeyCode.Alpha1)){
			Bttn_Gun1_PointUp ();
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			Bttn_Gun2 (true);
		}
		if(Input.GetKeyUp(KeyCode.Alpha2)){
			Bttn_Gun2_PointUp ();
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)){
			Bttn_Gun3 (true);
		}
		if(Input.GetKeyUp(KeyCode.Alpha3)){
			Bttn_Gun3_PointUp ();
		}
		if(Input.GetKeyDown(KeyCode.F)){

			// Skips the roll when neither player root exists.
			if (!GamePlaySingleton.mainplayerroot && !GamePlaySingleton.m_baseRootManager)
				return;

			Bttn_Jump ();
		}
		// Space casts nothing at tier 0. At or above maxLevel it casts the charge-full skill,
		// otherwise the normal one: with maxLevel 3, tier 2 casts normal and tier 3 casts
		// charge-full.
		if(Input.GetKeyDown(KeyCode.Space)){
			if (skillhandler!=null) {
				if (skillhandler.antichargeFullSkillBase.crrtPointTier > 0) {
					if(skillhandler.antichargeFullSkillBase.crrtPointTier >= skillhandler.antichargeFullSkillBase.maxLevel)
						Bttn_DeployHeroSkill_ChargeFull ();
					else
						Bttn_DeployHeroSkill ();
				}
			}else if(GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtPointTier > 0){
				if(GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtPointTier >= GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.maxLevel)
					Bttn_DeployHeroSkill_ChargeFull ();
				else
					Bttn_DeployHeroSkill ();
			}
		}
	}

	public void Refresh () {
		//Roll冷却
		if (Time.time >= rollingCDtimer) {
			b_enableRoll = true;

			if (rollingCD.gameObject.activeSelf)
				rollingCD.gameObject.SetActive (false);
		} else {
			if (!rollingCD.gameObject.activeSelf)
				rollingCD.gameObject.SetActive (true);
			rollingCD.fillAmount = (rollingCDtimer - Time.time) / rollingCDTime;
		}


		// Skill cooldown and charge display are skipped in Escape_ChickenDinner matches, which
		// show the item group instead.
		if (PUNSingleton.selectedGamePlay.battlenameType != BattleNameType.Escape_ChickenDinner) {
			// Networked play compares the skill timer with PhotonNetwork.time and offline play
			// with Time.time, so the timer has to be kept on the matching clock. For example,
			// timer 30, now 27 and CD 10 give a fill of 0.3. After the timer passes, the fill is
			// zeroed only if it isn't zero already.
			if (GamePlaySingleton.b_ConnectNetwork) {

				if (skillhandler) {
					if (skillhandler.timer >= (float)PhotonNetwork.time) {
						heroSkillIconCD.fillAmount = (skillhandler.timer - (float)PhotonNetwork.time) / (float)skillhandler.antichargeFullSkillBase.CD;
					}else if(heroSkillIconCD.fillAmount!=0){
						heroSkillIconCD.fillAmount = 0;
					}
				} else {
					if (GamePlaySingleton.m_baseRootManager.timerManager.timer_Skill >= (float)PhotonNetwork.time) {
						heroSkillIconCD.fillAmount = (GamePlaySingleton.m_baseRootManager.timerManager.timer_Skill - (float)PhotonNetwork.time) / (float)GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.CD;
					}else if(heroSkillIconCD.fillAmount!=0){
						heroSkillIconCD.fillAmount = 0;
					}
				}


			} else if (!GamePlaySingleton.b_ConnectNetwork) {

				if (skillhandler) {
					if (skillhandler.timer >= Time.time) {
						heroSkillIconCD.fillAmount = (skillhandler.timer - Time.time) / (float)skillhandler.antichargeFullSkillBase.CD;
					}else if(heroSkillIconCD.fillAmount!=0){
						heroSkillIconCD.fillAmount = 0;
					}
				} else {
					if (GamePlaySingleton.m_baseRootManager.timerManager.timer_Skill >= Time.time) {
						heroSkillIconCD.fillAmount = (GamePlaySingleton.m_baseRootManager.timerManager.timer_Skill - Time.time) / (float)GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.CD;
					}else if(heroSkillIconCD.fillAmount!=0){
						heroSkillIconCD.fillAmount = 0;
					}
				}

			}


			// There are three charge states. Tier 0 greys the icon and shows progress toward the
			// first tier. A tier at maxLevel fills the bar and swaps in the charge-full button.
			// Any tier in between shows a white icon with progress. Both values are cast to int
			// before dividing, so 45 of 100 gives 0.45.
			if (skillhandler) {
				if (skillhandler.antichargeFullSkillBase.crrtPointTier == 0) {
					heroSkillIcon.color = Color.grey;
					if(progress_Charging)
						progress_Charging.fillAmount = (int)skillhandler.antichargeFullSkillBase.crrtDamagePoint * 1.0f / (int)skillhandler.antichargeFullSkillBase.basePoint;
				} else if (skillhandler.antichargeFullSkillBase.crrtPointTier >= skillhandler.antichargeFullSkillBase.maxLevel) {
					if (progress_Charging)
						progress_Charging.fillAmount = 1;

					// Only Bttn_DeployHeroSkill_ChargeFull switches these two panels back, so the
					// charge-full button stays visible until it is pressed.
					panel_ChargeFullButton.SetActive (true);
					panel_ChargingSkillPower.SetActive (false);
				} else {
					heroSkillIcon.color = Color.white;
					if(progress_Charging)
						progress_Charging.fillAmount = (int)skillhandler.antichargeFullSkillBase.crrtDamagePoint * 1.0f / (int)skillhandler.antichargeFullSkillBase.basePoint;
				}
			} else {

				if (GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtPointTier == 0) {
					heroSkillIcon.color = Color.grey;
					if(progress_Charging)
						progress_Charging.fillAmount = (int)GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtDamagePoint * 1.0f / (int)GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.basePoint;
				} else if (GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtPointTier >= GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.maxLevel) {
					if (progress_Charging)
						progress_Charging.fillAmount = 1;

					panel_ChargeFullButton.SetActive (true);
					panel_ChargingSkillPower.SetActive (false);
				} else {
					heroSkillIcon.color = Color.white;
					if(progress_Charging)
						progress_Charging.fillAmount = (int)GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtDamagePoint * 1.0f / (int)GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.basePoint;
				}
			}


			// Filled pips follow the current tier: tier 2 with three images shows the first two.
			if (img_skillPoint != null) {
				int crrtPointTier = (skillhandler==null)? GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtPointTier : skillhandler.antichargeFullSkillBase.crrtPointTier;
				for (int i = 0; i < img_skillPoint.Length; i++) {

					if (i < crrtPointTier)
						img_skillPoint [i].gameObject.SetActive (true);
					else
						img_skillPoint [i].gameObject.SetActive (false);
				}
			}
		} 

		//Weapon
		if (weaponcontroller) {
			// Slot i maps to WeaponLists[i]. The return leaves Refresh entirely at the first slot
			// past the end of the list, so later slots and the launcher-group block are not
			// updated in that frame.
			for (int i = 0; i < UI_AmmoStatus.Length; i++) {
				if (weaponcontroller.WeaponLists.Length <= i)
					return;
				// The current slot's frame is scaled to 1.4 and given the selected fill sprite;
				// comparing the scale first limits these writes to frames where the selection
				// changed.
				if (weaponcontroller.CurrentWeapon == i && UI_WeaponIcon [i].transform.parent.localScale != Vector3.one * 1.4f) {
					UI_WeaponIcon [i].transform.parent.localScale = Vector3.one * 1.4f;
					UI_AmmoStatusFillImg [i].sprite = sprite_Selectedweapon;
				} else if (weaponcontroller.CurrentWeapon != i && UI_WeaponIcon [i].transform.parent.localScale != Vector3.one) {
					UI_WeaponIcon [i].transform.parent.localScale = Vector3.one;
					UI_AmmoStatusFillImg [i].sprite = sprite_DeSelectedweapon;
				}

				// Reload progress is built from reloadTimeTemp and ReloadTime. With ReloadTime 2,
				// reloadTimeTemp 50 and Time.time 50.5, fillingAmount is 0.5 * 1.5 = 0.75, so the
				// slider shows 25 and the countdown reads (int)1.5 + 1 = 2.
				if (weaponcontroller.WeaponLists [i] != null && weaponcontroller.WeaponLists [i].Reloading) {
					if (UI_AmmoStatus [i]) {
						float fillingAmount = (1.0f / (float)weaponcontroller.WeaponLists [i].ReloadTime) * (weaponcontroller.WeaponLists [i].reloadTimeTemp + (float)weaponcontroller.WeaponLists [i].ReloadTime -  Time.time);
						UI_AmmoStatus [i].value = (1f - fillingAmount) * 100f;

						txt_CountDown [i].text = (((int)((float)weaponcontroller.WeaponLists [i].ReloadTime + weaponcontroller.WeaponLists [i].reloadTimeTemp - Time.time) + 1)).ToString ();

						// While reloading, the ammo text reads 0 of max, and it changes to max of
						// max only when the slider value equals exactly 100.
						txt_AmmoNum [i].text = "0/" + weaponcontroller.WeaponLists [i].AmmoMax.ToString ();
						if (UI_AmmoStatus [i].value == 100) {
							txt_AmmoNum [i].text = weaponcontroller.WeaponLists [i].AmmoMax.ToString () + "/" + weaponcontroller.WeaponLists [i].AmmoMax.ToString ();
						}
					}
					// The reloading flag is raised only for slots with a tweener, so slots without
					// one never show panel_Reloading.
					if (tweener_Reloaded [i]) {
						tweener_Reloaded [i].enabled = false;
						tweener_Reloaded [i].gameObject.SetActive (false);
						b_inReloading [i] = true;
					}

				} else if (weaponcontroller.WeaponLists [i] != null && !weaponcontroller.WeaponLists [i].Reloading) {
					if (UI_AmmoStatus [i]) {
						// Ammo as a percentage of capacity, with both values cast to int: 7 of 30
						// gives 23.33.
						UI_AmmoStatus [i].value = ((int)weaponcontroller.WeaponLists [i].Ammo * 100f) / (int)weaponcontroller.WeaponLists [i].AmmoMax;
					}
					txt_AmmoNum [i].text = weaponcontroller.WeaponLists [i].Ammo.ToString () + "/" + weaponcontroller.WeaponLists [i].AmmoMax.ToString ();
					// On the first non-reloading frame after a reload, the reloaded tween is shown
					// and played forward, and the flag is cleared so the tween is not restarted on
					// later frames.
					if (tweener_Reloaded [i] && b_inReloading [i]) {
						b_inReloading [i] = false;
						tweener_Reloaded [i].gameObject.SetActive (true);
						tweener_Reloaded [i].enabled = true;
						tweener_Reloaded [i].isForward = true;
					}
				}

				panel_Reloading [i].SetActive (b_inReloading [i]);
			}

		}

		// Same slot display as above, for the m_baseRootManager weapon group; it runs after the
		// weaponcontroller block, so when both sources are set its writes come last.
		if (weaponLauncherGroup) {
			
			for (int i = 0; i < UI_AmmoStatus.Length; i++) {
				if (weaponLauncherGroup.WeaponLists.Length <= i)
					return;
				if (weaponLauncherGroup.CurrentWeapon == i && UI_WeaponIcon [i].transform.parent.localScale != Vector3.one * 1.4f) {
					UI_WeaponIcon [i].transform.parent.localScale = Vector3.one * 1.4f;
					UI_AmmoStatusFillImg [i].sprite = sprite_Selectedweapon;
				} else if (weaponLauncherGroup.CurrentWeapon != i && UI_WeaponIcon [i].transform.parent.localScale != Vector3.one) {
					UI_WeaponIcon [i].transform.parent.localScale = Vector3.one;
					UI_AmmoStatusFillImg [i].sprite = sprite_DeSelectedweapon;
				}

				if (weaponLauncherGroup.WeaponLists [i] != null && weaponLauncherGroup.WeaponLists [i].Reloading) {
					if (UI_AmmoStatus [i]) {
						float fillingAmount = (1.0f / (float)weaponLauncherGroup.WeaponLists [i].ReloadTime) * (weaponLauncherGroup.WeaponLists [i].reloadTimeTemp + (float)weaponLauncherGroup.WeaponLists [i].ReloadTime -  Time.time);
						UI_AmmoStatus [i].value = (1f - fillingAmount) * 100f;

						txt_CountDown [i].text = (((int)((float)weaponLauncherGroup.WeaponLists [i].ReloadTime + weaponLauncherGroup.WeaponLists [i].reloadTimeTemp - Time.time) + 1)).ToString ();
						
						txt_AmmoNum [i].text = "0/" + weaponLauncherGroup.WeaponLists [i].AmmoMax.ToString ();
						if (UI_AmmoStatus [i].value == 100) {
							txt_AmmoNum [i].text = weaponLauncherGroup.WeaponLists [i].AmmoMax.ToString () + "/" + weaponLauncherGroup.WeaponLists [i].AmmoMax.ToString ();
						}
					}
					if (tweener_Reloaded [i]) {
						tweener_Reloaded [i].enabled = false;
						tweener_Reloaded [i].gameObject.SetActive (false);
						b_inReloading [i] = true;
					}

				} else if (weaponLauncherGroup.WeaponLists [i] != null && !weaponLauncherGroup.WeaponLists [i].Reloading) {
					if (UI_AmmoStatus [i]) {
						UI_AmmoStatus [i].value = ((int)weaponLauncherGroup.WeaponLists [i].Ammo * 100f) / (int)weaponLauncherGroup.WeaponLists [i].AmmoMax;
					}
					txt_AmmoNum [i].text = weaponLauncherGroup.WeaponLists [i].Ammo.ToString () + "/" + weaponLauncherGroup.WeaponLists [i].AmmoMax.ToString ();
					if (tweener_Reloaded [i] && b_inReloading [i]) {
						b_inReloading [i] = false;
						tweener_Reloaded [i].gameObject.SetActive (true);
						tweener_Reloaded [i].enabled = true;
						tweener_Reloaded [i].isForward = true;
					}
				}
				panel_Reloading [i].SetActive (b_inReloading [i]);
			}

		} 



	}



	/// <summary>
	/// Mirrors esp_TakingHeroSkillList into the item slots. ObIndex 0 hides a slot. Otherwise
	/// Ob_Big picks the hero's big or normal skill icon and the big-skill badge, and the count
	/// shows as "x" plus ObNum. imgs_HeroSkillIcon, txt_HeroSkillNum and panel_BigSkill need one
	/// entry per list element.
	/// </summary>
	public void EscapeGP_RefreshHeroSkill () {
		//技能道具RefreshHeroSkill

		for (int i = 0; i < PUNSingleton.esp_TakingHeroSkillList.Length; i++) {
			if (PUNSingleton.esp_TakingHeroSkillList [i].ObIndex != 0) {
				imgs_HeroSkillIcon [i].gameObject.SetActive (true);

				int index_heroSkill = gamemanager.CharacterIndex_To_ListIndex (PUNSingleton.esp_TakingHeroSkillList [i].ObIndex);
				imgs_HeroSkillIcon [i].sprite = PUNSingleton.esp_TakingHeroSkillList [i].Ob_Big ? (Sprite)gamemanager.characters [index_heroSkill]._characterBase.BigSkillIcon : (Sprite)gamemanager.characters [index_heroSkill]._characterBase.SkillIcon;
                txt_HeroSkillNum [i].text = "x" + PUNSingleton.esp_TakingHeroSkillList [i].ObNum.ToString ();
				panel_BigSkill [i].SetActive (PUNSingleton.esp_TakingHeroSkillList [i].Ob_Big);
			} else {
				imgs_HeroSkillIcon [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Handles a tap on hero-skill item slot index. With a loot box open, the item is copied into
	/// the box, or just dropped in removing mode, and the slot is emptied if that succeeded.
	/// Otherwise one use is cast with the slot index and the count is reduced. Either way this
	/// panel and the auto and manual control panels of the player's UI_Main are redrawn.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_DeployHeroSkillGroup (int index) {
		if (PUNSingleton.b_espOpeningBox) {
			bool isSucceed = true;
			if (!PUNSingleton.b_espRemovingMode) {
				var box = ((GameMaster_EscapeLevel)FindObjectOfType (typeof(GameMaster_EscapeLevel)));
				TakingHeroSkillAttribute taking = new TakingHeroSkillAttribute () { 
					ObIndex = PUNSingleton.esp_TakingHeroSkillList [index].ObIndex,
					ObLevel = PUNSingleton.esp_TakingHeroSkillList [index].ObLevel,
					Ob_Big = PUNSingleton.esp_TakingHeroSkillList [index].Ob_Big,
					ObNum = PUNSingleton.esp_TakingHeroSkillList [index].ObNum,
				};
				// A false result from AddDropToCurrentBox keeps the item in its slot.
				isSucceed = box.AddDropToCurrentBox (taking);
			}
			if (isSucceed) {
				PUNSingleton.esp_TakingHeroSkillList [index].ObIndex = 0;

				EscapeGP_RefreshHeroSkill ();

				if (GamePlaySingleton.mainplayerroot) {
					GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_controllers_auto.EscapeGP_RefreshHeroSkill ();
					GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_controllers_manu.EscapeGP_RefreshHeroSkill ();
				} else if (GamePlaySingleton.m_baseRootManager) {
					GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_controllers_auto.EscapeGP_RefreshHeroSkill ();
					GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_controllers_manu.EscapeGP_RefreshHeroSkill ();
				}
			}
			return;
		}



		// The cast path checks only that index lies inside the list; the count is reduced after
		// the cast request without looking at its outcome.
		if (PUNSingleton.esp_TakingHeroSkillList != null && PUNSingleton.esp_TakingHeroSkillList.Length > index) {
			if(skillhandler){
				skillhandler.PreCheck_SkillExcuteCondition (index);
			}else{
				GamePlaySingleton.m_baseRootManager.skillController.PreCheck_SkillExcuteCondition (index);
			}

			// With ObNum 1, the count reaches 0 here and the slot is emptied by clearing ObIndex.
			PUNSingleton.esp_TakingHeroSkillList [index].ObNum--;

			//數量在此歸0則註銷
			if (PUNSingleton.esp_TakingHeroSkillList [index].ObNum == 0) {
				PUNSingleton.esp_TakingHeroSkillList [index].ObIndex = 0;
			}

			EscapeGP_RefreshHeroSkill ();
			if (GamePlaySingleton.mainplayerroot) {
				GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_controllers_auto.EscapeGP_RefreshHeroSkill ();
				GamePlaySingleton.mainplayerroot.gameplaymanager.UI_Main.uipanel_controllers_manu.EscapeGP_RefreshHeroSkill ();
			}else if(GamePlaySingleton.m_baseRootManager){
				GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_controllers_auto.EscapeGP_RefreshHeroSkill ();
				GamePlaySingleton.m_baseRootManager.gameplaymanager.UI_Main.uipanel_controllers_manu.EscapeGP_RefreshHeroSkill ();
			}
		} 
	}

	/// <summary>
	/// Casts the normal hero skill by passing -1 to PreCheck_SkillExcuteCondition. It refuses when
	/// the player is dead, when no charge tier is filled, or when the trigger condition is marked
	/// pessive. The skillhandler path checks mainplayerroot and skillResult, and the fallback
	/// checks m_baseRootManager and skillResult_Normal.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_DeployHeroSkill () {
		if (skillhandler) {
			if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD)
				return;
			if (skillhandler && skillhandler.antichargeFullSkillBase.crrtPointTier <= 0)
				return;
			
			if (skillhandler && skillhandler.skillResult.TriggerCondition.pessive)
				return;
			
			skillhandler.PreCheck_SkillExcuteCondition (-1);
		} else {
			if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
				return;
			if (GamePlaySingleton.m_baseRootManager.skillController && GamePlaySingleton.m_baseRootManager.skillController.antichargeFullSkillBase.crrtPointTier <= 0)
				return;

			if (GamePlaySingleton.m_baseRootManager.skillController && GamePlaySingleton.m_baseRootManager.skillController.skillResult_Normal.TriggerCondition.pessive)
				return;

			GamePlaySingleton.m_baseRootManager.skillController.PreCheck_SkillExcuteCondition (-1);
		}
	}

	/// <summary>
	/// Casts the charge-full skill with -2, refusing when dead or pessive but without a tier check;
	/// the Space key checks the tier before calling it. After a cast request, the charge-full
	/// button is swapped back for the charging panel, which Refresh never does.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_DeployHeroSkill_ChargeFull () {
		if (skillhandler) {
			if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD)
				return;

			if (skillhandler.skillResult.TriggerCondition.pessive)
				return;
			
			skillhandler.PreCheck_SkillExcuteCondition (-2);
		}else{
			if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
				return;

			if (GamePlaySingleton.m_baseRootManager.skillController.skillResult_ChargeFull.TriggerCondition.pessive)
				return;

			GamePlaySingleton.m_baseRootManager.skillController.PreCheck_SkillExcuteCondition (-2);
		}

		panel_ChargeFullButton.SetActive (false);
		panel_ChargingSkillPower.SetActive (true);
	}

	/// <summary>
	/// Rolls the player unless dead or already rolling (b_inRolling is read from m_baseRootManager
	/// only). ShowRollCD is called after those checks, so a refused roll does not start the
	/// cooldown, while an accepted one starts it before Roll runs.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Jump () {
		if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD)
			return;
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD)
			return;

		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.b_inRolling)
			return;
		if (!ShowRollCD () )
			return;

		if (GamePlaySingleton.mainplayerroot) {
			// The roll direction is the joystick input laid on the ground plane (x to x, y to z)
			// while the joystick is held, and the character's facing forward otherwise; if both
			// roots exist, both roll.
			ControllerSingleton.rollDirection = CharacterHandlerBase.moveHandler == MoveHandler.JyostickPressing ? new Vector3 (ControllerSingleton.inputDirection.x, 0, ControllerSingleton.inputDirection.y) : GamePlaySingleton.mainplayerroot.m_FacingMain.transform.TransformDirection (Vector3.forward);
			GamePlaySingleton.mainplayerroot.basestatusctl.Roll ();
		}
		if(GamePlaySingleton.m_baseRootManager){
			ControllerSingleton.rollDirection = CharacterHandlerBase.moveHandler == MoveHandler.JyostickPressing ? new Vector3 (ControllerSingleton.inputDirection.x, 0, ControllerSingleton.inputDirection.y) : GamePlaySingleton.m_baseRootManager.m_FacingMain.transform.TransformDirection (Vector3.forward);
			GamePlaySingleton.m_baseRootManager.statusController.Roll ();
		}
	}

	/// <summary>
	/// Serves as the roll gate. It returns true and starts a rollingCDTime cooldown only when the
	/// previous one has expired; otherwise it returns false and leaves the timer alone. The overlay
	/// is drawn by Refresh.
	/// </summary>
	public bool ShowRollCD () {
		if (b_enableRoll) {
			rollingCDtimer = Time.time + rollingCDTime;
			b_enableRoll = false;
			return true;
		}else 
			return false;
	}

	/// <summary>
	/// Moves weapon slot index into the open loot box, wrapped in a TakingHeroSkillAttribute that
	/// carries only ObIndex and ObLevel; in removing mode the weapon is dropped without using the
	/// box. On success the slot is emptied and each existing player root rebuilds its carried
	/// weapons.
	/// </summary>
	private void Escape_RefreshWeapon_OnOpeningBox (int index) {
		bool isSucceed = true;
		if (!PUNSingleton.b_espRemovingMode) {
			var box = ((GameMaster_EscapeLevel)FindObjectOfType (typeof(GameMaster_EscapeLevel)));
			TakingHeroSkillAttribute taking = new TakingHeroSkillAttribute () { 
				ObIndex = PUNSingleton.esp_TakingWeaponList [index].ObIndex,
				ObLevel = PUNSingleton.esp_TakingWeaponList [index].ObLevel,
			};
			isSucceed = box.AddDropToCurrentBox (taking);
		}
		if (isSucceed) {
			PUNSingleton.esp_TakingWeaponList [index].ObIndex = 0;
			if(GamePlaySingleton.mainplayerroot){
				GamePlaySingleton.mainplayerroot.gameplaymanager.RefreshTakingWeapon ();
			}
			if(GamePlaySingleton.m_baseRootManager){
				GamePlaySingleton.m_baseRootManager.gameplaymanager.RefreshTakingWeapon ();
			}
		}
	}

	/// <summary>
	/// During a loot-box session the button only moves this weapon into the box. Otherwise it
	/// counts the press for the fire tip, switches to manual firing when manuattack is true, and
	/// selects weapon 0 on each source that has weapons.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun1 (bool manuattack){
		if (PUNSingleton.b_espOpeningBox) {
			Escape_RefreshWeapon_OnOpeningBox (0);
			return;
		}
		clicknum_GunBttn1++;
		clicknum_GunBttn2 = 0;
		clicknum_GunBttn3 = 0;
		if (uimessage.PopWeaponFireTips (clicknum_GunBttn1))
			clicknum_GunBttn1 = 0;

		if (manuattack) {
			CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;
		}

		if(weaponcontroller && weaponcontroller.WeaponLists!=null && weaponcontroller.WeaponLists.Length>0)
			weaponcontroller.SwitchWeapon (0);
		if(weaponLauncherGroup && weaponLauncherGroup && weaponLauncherGroup.WeaponLists!=null && weaponLauncherGroup.WeaponLists.Length>0)
			weaponLauncherGroup.SwitchWeapon (0);
	}
	/// <summary>
	/// Drag handler for gun button 1. A dead player stops manual firing and zeroes the aim, and a
	/// loot-box session ignores the drag. Otherwise firing becomes manual, and once the match is
	/// past NONE and CountDown the aim is set to v * 0.01 / 2 and the move time stamped: a drag of
	/// (100, 40, 0) aims at (0.5, 0.2, 0).
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun1_Controlling (Vector3 v){
		if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (PUNSingleton.b_espOpeningBox)
			return;

		CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;

		if(PUNSingleton.multipleGameStatus == FightingGameStatus.NONE || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown){
			return;
		}
		ControllerSingleton.manuFireDirection = v*0.01f/2;
		PUNSingleton.latestMoveTime = GameTimeSingleton.GetTimeStamp ();
	}
	/// <summary>
	/// Release ends manual firing and clears the aim, except during a loot-box session.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun1_PointUp () {
		if (PUNSingleton.b_espOpeningBox)
			return;

		CharacterHandlerBase.fireHandler = FireHandler.None;
		ControllerSingleton.manuFireDirection = Vector3.zero;
	}
	/// <summary>
	/// Same as Bttn_Gun1 for slot 1, except that it also zeroes the manual aim before switching.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun2 (bool manuattack){
		if (PUNSingleton.b_espOpeningBox) {
			Escape_RefreshWeapon_OnOpeningBox (1);
			return;
		}
		clicknum_GunBttn2++;
		clicknum_GunBttn1 = 0;
		clicknum_GunBttn3 = 0;
		if (uimessage.PopWeaponFireTips (clicknum_GunBttn2))
			clicknum_GunBttn2 = 0;

		if (manuattack) {
			CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;
		}

		ControllerSingleton.manuFireDirection = Vector3.zero;
		if(weaponcontroller && weaponcontroller.WeaponLists!=null && weaponcontroller.WeaponLists.Length>0)
			weaponcontroller.SwitchWeapon (1);
		if(weaponLauncherGroup && weaponLauncherGroup.WeaponLists!=null && weaponLauncherGroup.WeaponLists.Length>0)
			weaponLauncherGroup.SwitchWeapon (1);
	}
	/// <summary>
	/// Same drag handling as Bttn_Gun1_Controlling; all three gun buttons share
	/// ControllerSingleton's aim and fire mode.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun2_Controlling (Vector3 v){
		if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (PUNSingleton.b_espOpeningBox)
			return;

		CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.NONE || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown){
			return;
		}
		ControllerSingleton.manuFireDirection = v*0.01f/2;
		PUNSingleton.latestMoveTime = GameTimeSingleton.GetTimeStamp ();
	}
	/// <summary>
	/// Same release as Bttn_Gun1_PointUp.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun2_PointUp () {
		if (PUNSingleton.b_espOpeningBox)
			return;

		CharacterHandlerBase.fireHandler = FireHandler.None;
		ControllerSingleton.manuFireDirection = Vector3.zero;
	}
	/// <summary>
	/// Same as Bttn_Gun2, for slot 2.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun3 (bool manuattack){
		if (PUNSingleton.b_espOpeningBox) {
			Escape_RefreshWeapon_OnOpeningBox (2);
			return;
		}
		clicknum_GunBttn3++;
		clicknum_GunBttn2 = 0;
		clicknum_GunBttn1 = 0;
		if (uimessage.PopWeaponFireTips (clicknum_GunBttn3))
			clicknum_GunBttn3 = 0;

		if (manuattack) {
			CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;
		}

		ControllerSingleton.manuFireDirection = Vector3.zero;
		if(weaponcontroller && weaponcontroller.WeaponLists!=null && weaponcontroller.WeaponLists.Length>0)
			weaponcontroller.SwitchWeapon (2);
		if(weaponLauncherGroup && weaponLauncherGroup.WeaponLists!=null && weaponLauncherGroup.WeaponLists.Length>0)
			weaponLauncherGroup.SwitchWeapon (2);
	}
	/// <summary>
	/// Same drag handling as Bttn_Gun1_Controlling.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun3_Controlling (Vector3 v){
		if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (PUNSingleton.b_espOpeningBox)
			return;

		CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.NONE || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown){
			return;
		}
		ControllerSingleton.manuFireDirection = v*0.01f/2;
		PUNSingleton.latestMoveTime = GameTimeSingleton.GetTimeStamp ();
	}
	/// <summary>
	/// Same release as Bttn_Gun1_PointUp.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Gun3_PointUp () {
		if (PUNSingleton.b_espOpeningBox)
			return;

		CharacterHandlerBase.fireHandler = FireHandler.None;
		ControllerSingleton.manuFireDirection = Vector3.zero;
	}
	/// <summary>
	/// Press on the attack button marks the button as held and sets manual firing. It then fires
	/// the current weapon when one exists, isn't reloading and has b_ReleaseFire unset; for the
	/// launcher group, no melee attack may be running either. In any other case the melee launch is
	/// used. weaponcontroller takes priority when both sources are set.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Active_PointDown () {
		if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD){
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD){
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (PUNSingleton.b_espOpeningBox)
			return;
		
		CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;
		ControllerSingleton.b_ActivePressing = true;

		if(weaponcontroller){
			if (weaponcontroller.GetCurrentWeapon () && !weaponcontroller.GetCurrentWeapon ().Reloading && !weaponcontroller.GetCurrentWeapon ().b_ReleaseFire) {
				weaponcontroller.LaunchWeapon ();
			} else {
				weaponcontroller.MeleeLaunchWeapon ();
			}	
		}else if(weaponLauncherGroup){

			if (weaponLauncherGroup.GetCurrentWeapon () && !weaponLauncherGroup.GetCurrentWeapon ().Reloading && !weaponLauncherGroup.GetCurrentWeapon ().b_ReleaseFire && !weaponLauncherGroup.b_MeleeWeaponFiring) {
				weaponLauncherGroup.LaunchWeapon ();
			} else {
				weaponLauncherGroup.MeleeLaunchWeapon ();
			}
		}


	}
	/// <summary>
	/// Drag on the attack button. Unlike the gun buttons, it stores the scaled aim before checking
	/// the match status, so the aim follows the drag even during NONE or CountDown, while launching
	/// and the move-time stamp wait for the match. Each drag call repeats the press's
	/// launch-or-melee choice.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Active_Controlling (Vector3 v) {
		if (GamePlaySingleton.mainplayerroot && GamePlaySingleton.mainplayerroot.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (GamePlaySingleton.m_baseRootManager && GamePlaySingleton.m_baseRootManager.characterstatus == FightingCharacterStatus.DEAD){
			ControllerSingleton.manuFireDirection = Vector3.zero;
			CharacterHandlerBase.fireHandler = FireHandler.None;
			return;
		}
		if (PUNSingleton.b_espOpeningBox)
			return;
		
		CharacterHandlerBase.fireHandler = FireHandler.ManualControlling;
		ControllerSingleton.b_ActivePressing = true;

		ControllerSingleton.manuFireDirection = v * 0.01f / 2;
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.NONE || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown){
			return;
		}

		if(weaponcontroller){
			if (weaponcontroller.GetCurrentWeapon () && !weaponcontroller.GetCurrentWeapon ().Reloading && !weaponcontroller.GetCurrentWeapon ().b_ReleaseFire) {
				weaponcontroller.LaunchWeapon ();
			} else {
				weaponcontroller.MeleeLaunchWeapon ();
			}	
		}else if(weaponLauncherGroup){

			if (weaponLauncherGroup.GetCurrentWeapon () && !weaponLauncherGroup.GetCurrentWeapon ().Reloading && !weaponLauncherGroup.GetCurrentWeapon ().b_ReleaseFire && !weaponLauncherGroup.b_MeleeWeaponFiring) {
				weaponLauncherGroup.LaunchWeapon ();
			} else {
				weaponLauncherGroup.MeleeLaunchWeapon ();
			}
		}


		PUNSingleton.latestMoveTime = GameTimeSingleton.GetTimeStamp ();
	}
	/// <summary>
	/// Release clears the held flag, manual mode and aim, then makes one more launch-or-melee call
	/// under the same rule as the press, so the weapon source also gets a call on release.
	/// </summary>
	[Beebyte.Obfuscator.SkipRename]
	public void Bttn_Active_PointUp () {
		if (PUNSingleton.b_espOpeningBox)
			return;

		CharacterHandlerBase.fireHandler = FireHandler.None;
		ControllerSingleton.manuFireDirection = Vector3.zero;
		ControllerSingleton.b_ActivePressing = false;

		if(weaponcontroller){
			if (weaponcontroller.GetCurrentWeapon () && !weaponcontroller.GetCurrentWeapon ().Reloading && !weaponcontroller.GetCurrentWeapon ().b_ReleaseFire) {
				weaponcontroller.LaunchWeapon ();
			} else {
				weaponcontroller.MeleeLaunchWeapon ();
			}	
		}else if(weaponLauncherGroup){

			if (weaponLauncherGroup.GetCurrentWeapon () && !weaponLauncherGroup.GetCurrentWeapon ().Reloading && !weaponLauncherGroup.GetCurrentWeapon ().b_ReleaseFire && !weaponLauncherGroup.b_MeleeWeaponFiring) {
				weaponLauncherGroup.LaunchWeapon ();
			} else {
				weaponLauncherGroup.MeleeLaunchWeapon ();
			}
		}
	}
}
