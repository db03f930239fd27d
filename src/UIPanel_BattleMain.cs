using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Room panel, up once the lobby has joined a room: the seats (UIMod_PlayerPosition), the room
/// number and the time left before the room closes. Each player picks hero and weapons from their
/// seat and is then ready; the master starts the battle when the full room is ready, or when the
/// room's time runs out (a player who picked nothing then gets a hero and weapons of their own).
/// </summary>
public class UIPanel_BattleMain : MonoBehaviour
{
	public PhotonManager_BattleMain photonmanager;
	public UIMod_PlayerPosition mod_PlayerPosition;
	public Text txt_RoomName;
	public Text txt_RoomCloseTimer;
	public Text txt_CountDown;
	public GameObject panel_Loading;
	public GameObject tips_NoTicketAnyMore;
	public Text txt_NoTicketPlayerName;
	public GameObject tips_GameVersionNotEqual;

	/// <summary>
	/// Server time at which the room closes (the room's "tm").
	/// </summary>
	[HideInInspector]
	public float f_roomCloseTimer;

	float f_startTimer;
	bool b_started;
	bool b_selected;

	void Start()
	{
		txt_RoomName.text = PhotonNetwork.room.name;
		txt_CountDown.text = string.Empty;
		// A player whose game data differs from the room owner's tells the others.
		if (PhotonNetwork.room.customProperties["v"] != null && (int)PhotonNetwork.room.customProperties["v"] != ServerSingleton.m_versionId)
		{
			photonmanager.TSyncGameVersionNotEqual();
		}
	}

	void Update()
	{
		if (f_startTimer != 0f)
		{
			txt_CountDown.text = Mathf.Max(0, (int)(f_startTimer - (float)PhotonNetwork.time)).ToString();
		}
		if (f_roomCloseTimer != 0f)
		{
			float left = f_roomCloseTimer - (float)PhotonNetwork.time;
			txt_RoomCloseTimer.text = Mathf.Max(0, (int)left).ToString();
			if (left <= 0f && PhotonNetwork.isMasterClient)
			{
				StartBattle();
			}
		}
	}

	/// <summary>
	/// Every client hears of each ready player; the master starts once the room is full and all
	/// are ready.
	/// </summary>
	public void PlayerIsReady(bool masterclient)
	{
		if (!masterclient)
			return;
		int ready = 0;
		for (int i = 0; i < mod_PlayerPosition.uiitems.Length; i++)
		{
			if (mod_PlayerPosition.uiitems[i].b_IamReady)
				ready++;
		}
		if (PhotonNetwork.playerList.Length >= PUNSingleton.maxPlayer && ready >= PhotonNetwork.playerList.Length)
		{
			StartBattle();
		}
	}

	void StartBattle()
	{
		if (b_started)
			return;
		b_started = true;
		if (PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Arena_Team_2v2)
			photonmanager.SyncStartFightJJC2v2();
		else
			photonmanager.SyncStartBattle();
	}

	/// <summary>
	/// The hero and weapons chosen in the pick panel: the seat shows them and the player is ready.
	/// </summary>
	public void OnSelectedHeroAndWeapon()
	{
		b_selected = true;
		mod_PlayerPosition.OnSelectedHeroAndWeapon();
		mod_PlayerPosition.PlayerIsReady();
	}

	/// <summary>
	/// For a player who has not picked when the battle starts: the hero taken last, if still
	/// unlocked, else the first unlocked one, at its level; the weapons taken last, else the first
	/// three unlocked. Only owned ones are given, so nothing is rented.
	/// </summary>
	public void AssignTakingHeroAndWeaponIfPlayerNotSelect()
	{
		if (b_selected)
			return;
		CC_GameManager gamemanager = photonmanager.gameManager;
		List<AntiCurrentInfo> heroes = PlayerGameDataSingleton.antiplayergamedata_hero;
		List<AntiCurrentInfo> weapons = PlayerGameDataSingleton.antiplayergamedata_weapon;

		int heroArrayIndex = gamemanager.CharacterIndex_To_ArrayListIndex((int)PUNSingleton.ObtakingHero);
		if (heroArrayIndex == -1 || !heroes[heroArrayIndex].unlckd)
		{
			heroArrayIndex = heroes.FindIndex(h => h.unlckd);
		}
		int heroid = (int)heroes[heroArrayIndex].id;
		int level = (int)heroes[heroArrayIndex].clvl;
		CharacterListBase character = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(heroid)];

		PUNSingleton.ObtakingHero = heroid;
		PUNSingleton.ObtakingHeroOutlookId = heroes[heroArrayIndex].cOlkIdx;
		PUNSingleton.takingHeroAttribute = new TakingHeroAttribute();
		PUNSingleton.takingHeroAttribute.ObHeroLevel = level;
		PUNSingleton.takingHeroAttribute.ObHP = character._characterLevel[level].HP;
		PUNSingleton.takingHeroAttribute.ObMoveSpeed = (float)character._characterLevel[level].MoveSpeed / 10;
		PUNSingleton.takingHeroAttribute.ObSkillBasePoint = character._characterLevel[level].SkillBasePoint;
		// As a ready player's seat does (PhotonManager_PlayerPosition.SyncPlayerReady): the battle makes the hero from these.
		PhotonNetwork.player.customProperties["hi"] = heroid;
		PhotonNetwork.player.customProperties["hl"] = level;
		PhotonNetwork.player.customProperties["ho"] = (int)PUNSingleton.ObtakingHeroOutlookId;
		PhotonNetwork.player.SetCustomProperties(PhotonNetwork.player.customProperties);

		PUNSingleton.GetTakingWeaponList();
		if (PUNSingleton.takingWeaponList == null || PUNSingleton.takingWeaponList.Count < 3)
		{
			PUNSingleton.takingWeaponList = new List<TakingWeaponAttribute>();
			for (int i = 0; i < weapons.Count && PUNSingleton.takingWeaponList.Count < 3; i++)
			{
				if (weapons[i].unlckd)
					PUNSingleton.takingWeaponList.Add(new TakingWeaponAttribute { ObIndex = weapons[i].id, ObLevel = weapons[i].clvl });
			}
		}
		PUNSingleton.sumRentCost_Hero = 0;
		PUNSingleton.sumRentCost_Weapon = 0;
	}

	/// <summary>
	/// The battle loads at this server time.
	/// </summary>
	public void GetSyncedCountDownTimer(float starttime)
	{
		f_startTimer = starttime;
		f_roomCloseTimer = 0f;
		b_started = true;
	}

	public void OpenPanelLoading()
	{
		panel_Loading.SetActive(true);
	}

	public void OpenNoTicketAnyMore(string name, int noticket)
	{
		txt_NoTicketPlayerName.text = name;
		tips_NoTicketAnyMore.SetActive(true);
	}

	public void OpenGameVersionNotEqual(int versionid)
	{
		tips_GameVersionNotEqual.SetActive(true);
	}
}
