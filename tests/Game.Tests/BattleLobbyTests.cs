using UnityEngine;
using Xunit;

// The lobby. A mode button sets PUNSingleton's mode and calls UIPanel_Lobby.Initial_Main; PhotonManager_Lobby
// connects, then creates, joins by name or matches a room, and OnJoinedRoom takes the room's mode and opens the room panel.
[Collection("Engine")]
public class BattleLobbyTests
{
	static UIPanel_Lobby Lobby()
	{
		BattleFixture.NewPlayer();
		UIPanel_Lobby lobby = GameFixture.Find<UIPanel_Lobby>();
		if (lobby == null)
		{
			// The lobby popup as the main menu holds it (until the main menu scene carries one).
			GameObject go = new GameObject("UIPanel_Lobby");
			lobby = go.AddComponent<UIPanel_Lobby>();
			lobby.photonmanager = go.AddComponent<PhotonManager_Lobby>();
			lobby.photonmanager.panel = lobby;
		}
		return lobby;
	}

	[Fact]
	public void RandomMatch_WithNoOpenRoom_CreatesTheModesRoomAndOpensIt()
	{
		UIPanel_Lobby lobby = Lobby();
		PUNSingleton.selectedGamePlay = new GamePlayBase { battlenameType = BattleNameType.Tug_3v3, gameplayType = GamePlayType.TUG, multiPlayerType = MultiplePlayerType._3V3 };
		PUNSingleton.maxPlayer = 6;
		PUNSingleton.selectedMapName = "PVP_Escort_01";

		lobby.Initial_Main(false, true);
		Assert.True(lobby.panel_Connecting.activeSelf);
		Assert.True(GameFixture.StepUntil(() => PhotonNetwork.inRoom, 2f));
		EngineHost.Step(2);

		Room room = PhotonNetwork.room;
		Assert.Equal(6, room.maxPlayers);
		Assert.Equal((int)BattleNameType.Tug_3v3, room.customProperties["ty"]);
		Assert.Equal("PVP_Escort_01", room.customProperties["mn"]);
		Assert.Equal("True", room.customProperties["rm"]);
		// The join deadline: 120 s per seat from the join.
		Assert.InRange((float)room.customProperties["tm"], (float)PhotonNetwork.time + 700f, (float)PhotonNetwork.time + 720f);
		// Another player's random match finds it by the listed "rm" and "ty".
		RoomInfo listed = PhotonNetwork.GetRoomList()[0];
		Assert.Equal("True", listed.customProperties["rm"]);
		Assert.Equal((int)BattleNameType.Tug_3v3, listed.customProperties["ty"]);
		Assert.Null(listed.customProperties["tm"]);
		Assert.Equal(PlayerSingleton.player_NickName, PhotonNetwork.player.customProperties["pn"]);
		Assert.True(lobby.panel_Room.activeSelf);
		Assert.False(lobby.panel_Connecting.activeSelf);
		Assert.Equal(MultiplePlayerType._3V3, PUNSingleton.selectedGamePlay.multiPlayerType);
	}

	[Fact]
	public void FriendRoom_ThatIsGone_FailsTheJoin()
	{
		UIPanel_Lobby lobby = Lobby();
		PUNSingleton.selectedGamePlay = new GamePlayBase { battlenameType = BattleNameType.Tug_3v3, gameplayType = GamePlayType.TUG, multiPlayerType = MultiplePlayerType._3V3 };
		PUNSingleton.maxPlayer = 6;

		// Join by number: an unknown number leaves the player connected to try another.
		lobby.Initial_JoinRoomWithName();
		Assert.True(GameFixture.StepUntil(() => lobby.panel_JoinRoomWithName.activeSelf, 2f));
		lobby.input_RoomName.text = " 4242 ";
		lobby.BttnClick_JoinRoomWithName();
		EngineHost.Step(3);
		Assert.False(PhotonNetwork.inRoom);
		Assert.True(PhotonNetwork.connected);
		Assert.Equal("32758", lobby.txt_FailedCode.text);
		Assert.False(lobby.panel_Connecting.activeSelf);
		PhotonNetwork.Disconnect();
		EngineHost.Step(2);

		// An invitation's room that was closed meanwhile: JoinOrCreateRoom makes a bare two-seat room, which
		// OnJoinedRoom refuses (no mode in it) and disconnects.
		PUNSingleton.customRoomName = "4242";
		lobby.Initial_Main(false, false);
		EngineHost.Step(4);
		Assert.Equal(2, PUNSingleton.maxPlayer);
		Assert.True(lobby.tips_JoinRoomFailed.activeSelf);
		Assert.False(lobby.panel_Room.activeSelf);
		Assert.False(PhotonNetwork.inRoom);
		Assert.True(!GameFixture.Log.Exists(m => m.Contains("Exception")), string.Join("\n", GameFixture.Log));
	}

	/// <summary>The owner's room of a tug team match, opened from the main menu.</summary>
	static UIPanel_Lobby TugRoom()
	{
		MenuFixture.Login();
		GameFixture.Log.Clear();
		GameFixture.Find<UIPanel_Start>().BttnClick_OpenPanel_OtherMatch();
		GameFixture.Find<UIPanel_OtherMatch>().BttnClick_OpenTug();
		EngineHost.Step(1);
		GameFixture.Find<UIPanel_TugMatch>().BttnClick_TeamMatch();
		Assert.True(GameFixture.StepUntil(() => PhotonNetwork.inRoom, 2f));
		EngineHost.Step(2);
		return GameFixture.Find<UIPanel_Lobby>();
	}

	[Fact]
	public void FriendRoom_OwnerPicksPennon_TheRoomPlaysAFriendPennonMatch()
	{
		TugRoom();
		// A team room is a friend 3v3 match of the owner's choosing, tug at first.
		Assert.Equal(BattleNameType.Friend_3v3, PUNSingleton.selectedGamePlay.battlenameType);
		Assert.Equal(GamePlayType.TUG, PUNSingleton.selectedGamePlay.gameplayType);
		Assert.Equal("PVP_Escort_01", PhotonNetwork.room.customProperties["mn"]);

		UIMod_BattleType battleType = GameFixture.Find<UIMod_BattleType>();
		battleType.dropdown_BattleType.value = 1;
		battleType.OnInputField_EndEdited();
		EngineHost.Step(1);
		Assert.Equal(GamePlayType.PENNON, PUNSingleton.selectedGamePlay.gameplayType);
		Assert.Equal((int)GamePlayType.PENNON, PhotonNetwork.room.customProperties["gt"]);
		Assert.Equal("PVP_Pennon_01", PUNSingleton.selectedMapName);
		Assert.True(!GameFixture.Log.Exists(m => m.Contains("Exception")), string.Join("\n", GameFixture.Log));
	}

	[Fact]
	public void RoomChat_SendsTheFilteredMessage_ToTheRoom()
	{
		TugRoom();
		UIMod_ChatField chat = GameFixture.Find<UIMod_ChatField>();
		chat.input_ChatMessage.text = "so bad";
		SentiWordsSingleton.SentiWords = new string[] { "bad" };
		chat.BttnClick_SendChatMessage();
		SentiWordsSingleton.SentiWords = null;
		EngineHost.Step(1);
		Assert.Equal("", chat.input_ChatMessage.text);
		RoomChatMessageBase got = SocialSingleton._roomChatMessage[0];
		Assert.Equal("tester", got.sender);
		Assert.Equal("so （..咕咕咕..）", got.message);
		Assert.Contains(chat.GetComponentsInChildren<UIItem_RoomChatMessage>(), i => i.gameObject.activeSelf);
		Assert.True(!GameFixture.Log.Exists(m => m.Contains("Exception")), string.Join("\n", GameFixture.Log));
	}

	// The room's cheat switch forces escort on the room; without cheats it does nothing.
	[Fact]
	public void LobbyCheat_ForceEscort_ChangesTheRoomOnlyWithCheats()
	{
		TugRoom();
		Assert.Equal("", EngineHost.Command("click button_ForceEscort"));
		Assert.Equal(BattleNameType.Friend_3v3, PUNSingleton.selectedGamePlay.battlenameType);
		GamePlaySingleton.enableCheat = true;
		EngineHost.Command("click button_ForceEscort");
		GamePlaySingleton.enableCheat = false;
		Assert.Equal(BattleNameType.Cup_3v3, PUNSingleton.selectedGamePlay.battlenameType);
		Assert.Equal((int)BattleNameType.Cup_3v3, PhotonNetwork.room.customProperties["ty"]);
		Assert.Contains(PUNSingleton.selectedMapName, GameFixture.Gm.battlefieldBase.Battle_Escort_3V3.levelName);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// The lobby's watch window lists the rooms open to spectators ("tv", set by a battle in watch mode);
	// a row loads its room's map in watch mode.
	[Fact]
	public void WatchWindow_ListsTheWatchableRooms_AndARowWatchesOne()
	{
		TugRoom();
		UIMod_WatchBattle watch = GameFixture.Find<UIMod_WatchBattle>();
		Assert.DoesNotContain(watch.GetComponentsInChildren<UIItem_RoomInfo>(), i => i.gameObject.activeSelf);
		PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "tv", "true" } });
		PhotonNetwork.room.SetPropertiesListedInLobby(new string[] { "ty", "gt", "mp", "mn", "tv" });
		watch.BttnClick_Refresh();
		UIItem_RoomInfo row = System.Array.Find(watch.GetComponentsInChildren<UIItem_RoomInfo>(), i => i.gameObject.activeSelf);
		Assert.Equal(PhotonNetwork.room.name, row.txt_RoomName.text);
		row.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		EngineHost.Step(2);
		Assert.True(PUNSingleton.b_WatchBattleMode);
		Assert.Equal(row.txt_RoomName.text, PUNSingleton.WatchBattleRoomName);
		Assert.Equal("PVP_Escort_01", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		PUNSingleton.b_WatchBattleMode = false;
	}

	// A friend room set to deathmatch plays a 3v3 map, whose panel shows the three enemies' lives.
	[Fact]
	public void FriendRoom_Deathmatch_ShowsTheEnemiesLives()
	{
		TugRoom();
		UIMod_BattleType battleType = GameFixture.Find<UIMod_BattleType>();
		battleType.dropdown_BattleType.value = 0;
		battleType.OnInputField_EndEdited();
		EngineHost.Step(6 * 120 + 5, 1f);
		Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 30f), BattleFixture.Errors());
		Assert.Equal("PVP_AI_ctf_03", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		EngineHost.Step(2);
		UIPanel_RENBEVIA_3V3 lives = GameFixture.Find<UIPanel_RENBEVIA_3V3>();
		Assert.Equal(3, lives.enemys.Count);
		Assert.All(lives.enemyStatus, e => Assert.Equal("3", e.txt_LifeNum.text));
		// The match's time left shows above.
		Assert.Equal(PublicFunctions.Convert_Second_To_String((int)PUNSingleton.ObtotalTime - (int)PUNSingleton.ObpassTime), GameFixture.Find<UIPanel_CountDownPanel>().countDownTime.text);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// The lobby past the room: a team room that never fills starts when its time (120 s a seat) runs out; the master
	// fills the empty seats with robots, every player (a master who picked nothing gets a hero and weapons) loads the
	// map, and the match is fought over the network.
	[Fact]
	public void TeamRoom_StartsWhenItsTimeRunsOut_WithRobotsInTheEmptySeats()
	{
		TugRoom();
		EngineHost.Step(6 * 120 + 5, 1f);
		Assert.True(BattleFixture.Until(() => PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting, 30f), BattleFixture.Errors());
		Assert.StartsWith("PVP_Escort", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(GamePlaySingleton.b_ConnectNetwork);
		Assert.False(PhotonNetwork.room.open);
		Assert.Equal(5, AIManagerSingleton.AI.AIs.Count);
		Assert.NotNull(GamePlaySingleton.m_baseRootManager);
		Assert.True(BattleFixture.Errors() == "", BattleFixture.Errors());
	}

	// The player changes seat (the seat's switch button): the chosen seat shows them, the seat they left is empty and
	// offered again.
	[Fact]
	public void Room_SeatChange_MovesThePlayerToTheChosenSeat()
	{
		TugRoom();
		UIMod_PlayerPosition seats = GameFixture.Find<UIMod_PlayerPosition>();
		string name = seats.uiitems[0].txt_PlayerName.text;
		Assert.NotEqual("", name);
		seats.uiitems[3].switchPosButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.Equal(name, seats.uiitems[3].txt_PlayerName.text);
		Assert.Equal("", seats.uiitems[0].txt_PlayerName.text);
		Assert.True(seats.uiitems[0].switchPosButton.activeSelf);
		// The player's new seat opens the hero and weapon pick.
		Assert.Null(GameFixture.Find<UIPanel_GO>());
		seats.uiitems[3].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		EngineHost.Step(1);
		Assert.NotNull(GameFixture.Find<UIPanel_GO>());
	}
}
