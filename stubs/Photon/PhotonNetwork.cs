// Stand-in for Photon PUN classic 1.x (not served on NuGet): PhotonNetwork, with the game server running
// locally, in the process. Rooms are created, listed and joined here; the local player is the only player
// and the master client of its room. The server's answers (the callbacks) come on the next frames and reach
// every active MonoBehaviour that declares them, found by name, as PUN sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
	const int MAX_VIEW_IDS = 1000;

	class BufferedRpc
	{
		public int viewID;
		public string method;
		public object[] args;
		public PhotonMessageInfo info;
		public readonly List<PhotonView> got = new List<PhotonView>();
	}

	static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();   // the server's rooms
	static readonly List<Action> pending = new List<Action>();                         // answers for the next frame
	static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
	static readonly List<BufferedRpc> buffered = new List<BufferedRpc>();               // the room's AllBuffered RPCs
	static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
	static readonly PhotonPlayer localPlayer = new PhotonPlayer();
	static readonly PhotonPlayer[] players = { localPlayer };
	static readonly NetworkingPeer peer = new NetworkingPeer();
	static ConnectionState state = ConnectionState.Disconnected;
	static PhotonHandler handler;
	static int lastViewSubId;
	static int lastSceneViewSubId;

	public static bool offlineMode;
	public static bool autoJoinLobby = true;
	public static float BackgroundTimeout = 60f;

	public static double time { get { return Time.time; } }
	public static int ServerTimestamp { get { return (int)(time * 1000); } }
	public static PhotonPlayer player { get { return localPlayer; } }
	public static PhotonPlayer[] playerList { get { return players; } }
	public static Room room { get; private set; }
	public static PhotonPlayer masterClient { get { return room != null ? localPlayer : null; } }
	public static bool isMasterClient { get { return room != null; } }
	public static bool inRoom { get { return room != null; } }
	public static bool insideLobby { get; private set; }
	public static bool connected { get { return offlineMode || state == ConnectionState.Connected; } }
	public static ConnectionState connectionState { get { return state; } }
	public static NetworkingPeer networkingPeer { get { return peer; } }

	/// <summary>Round trip to the server in ms: the server is in the process.</summary>
	public static int GetPing()
	{
		return 20;
	}

	#region connection
	public static bool ConnectUsingSettings(string gameVersion)
	{
		// As in PUN: connecting ends the offline mode.
		offlineMode = false;
		if (state != ConnectionState.Disconnected)
		{
			Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
			return false;
		}
		state = ConnectionState.Connecting;
		Later(OnMasterServer);
		return true;
	}

	public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
	{
		return ConnectUsingSettings(gameVersion);
	}

	/// <summary>On the master server (after connecting, or after leaving a room): into the lobby, or OnConnectedToMaster.</summary>
	static void OnMasterServer()
	{
		state = ConnectionState.Connected;
		if (!autoJoinLobby)
		{
			Callback("OnConnectedToMaster");
			return;
		}
		Later(delegate
		{
			insideLobby = true;
			Callback("OnJoinedLobby");
		});
	}

	public static void Disconnect()
	{
		if (state == ConnectionState.Disconnected && !offlineMode)
			return;
		// As in PUN, a disconnect ends the offline mode.
		offlineMode = false;
		pending.Clear();
		insideLobby = false;
		state = ConnectionState.Disconnected;
		// As in PUN, the room is left when the disconnect completes, a frame later: code right after Disconnect() still reads it.
		Later(delegate
		{
			if (room != null)
				Leave();
			Callback("OnDisconnectedFromPhoton");
		});
	}
	#endregion

	#region rooms
	/// <summary>The lobby's room list: each visible room with its lobby-listed properties.</summary>
	public static RoomInfo[] GetRoomList()
	{
		List<RoomInfo> list = new List<RoomInfo>();
		foreach (Room r in rooms.Values)
			if (r.visible)
				list.Add(r.ListedInLobby());
		return list.ToArray();
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		// As in PUN, offline mode makes the room on this client at once, with no server.
		if (offlineMode && room == null)
		{
			Create(roomName, roomOptions);
			return true;
		}
		if (!OnMaster("CreateRoom"))
			return false;
		Later(delegate
		{
			if (roomName != null && rooms.ContainsKey(roomName))
				Callback("OnPhotonCreateRoomFailed", (object)new object[] { (short)32766, "A game with the specified id already exist." });
			else
				Create(roomName, roomOptions);
		});
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!OnMaster("JoinRoom"))
			return false;
		Later(delegate { Join(roomName); });
		return true;
	}

	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!OnMaster("JoinOrCreateRoom"))
			return false;
		Later(delegate
		{
			if (rooms.ContainsKey(roomName))
				Join(roomName);
			else
				Create(roomName, roomOptions);
		});
		return true;
	}

	/// <summary>Joins an open, visible, not full room whose lobby-listed properties hold the expected values
	/// (and whose max players is expectedMaxPlayers, unless 0).</summary>
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		if (!OnMaster("JoinRandomRoom"))
			return false;
		Later(delegate
		{
			foreach (Room r in rooms.Values)
			{
				if (r.open && r.visible && !Full(r) && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers)
					&& Matches(r, expectedCustomRoomProperties))
				{
					Enter(r);
					Callback("OnJoinedRoom");
					return;
				}
			}
			Callback("OnPhotonRandomJoinFailed", (object)new object[] { (short)32760, "No match found" });
		});
		return true;
	}

	public static bool LeaveRoom()
	{
		if (room == null)
		{
			Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + state);
			return false;
		}
		Leave();
		Later(delegate
		{
			Callback("OnLeftRoom");
			// An offline room has no server to go back to.
			if (!offlineMode)
				Later(OnMasterServer);
		});
		return true;
	}

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (room == null)
			return false;
		Later(delegate { Callback("OnMasterClientSwitched", masterClientPlayer); });
		return true;
	}

	public static void RemovePlayerCustomProperties(string[] customPropertiesToDelete)
	{
		foreach (string key in customPropertiesToDelete)
			localPlayer.customProperties.Remove(key);
	}

	public static void LoadLevel(string levelName)
	{
		SceneManager.LoadScene(levelName);
	}

	static bool OnMaster(string operation)
	{
		if (state == ConnectionState.Connected && room == null)
			return true;
		Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
		return false;
	}

	static bool Full(Room r)
	{
		return r.maxPlayers != 0 && r.playerCount >= r.maxPlayers;
	}

	static bool Matches(Room r, Hashtable expected)
	{
		if (expected != null)
			foreach (DictionaryEntry e in expected)
				if (Array.IndexOf(r.lobbyKeys, e.Key as string) < 0 || !Equals(r.customProperties[e.Key], e.Value))
					return false;
		return true;
	}

	static void Create(string roomName, RoomOptions options)
	{
		Room r = new Room(roomName ?? Guid.NewGuid().ToString(), options);
		rooms[r.name] = r;
		Enter(r);
		Callback("OnCreatedRoom");
		Callback("OnJoinedRoom");
	}

	static void Join(string roomName)
	{
		Room r;
		if (roomName == null || !rooms.TryGetValue(roomName, out r))
			Callback("OnPhotonJoinRoomFailed", (object)new object[] { (short)32758, "Game does not exist" });
		else if (!r.open)
			Callback("OnPhotonJoinRoomFailed", (object)new object[] { (short)32764, "Game closed" });
		else if (Full(r))
			Callback("OnPhotonJoinRoomFailed", (object)new object[] { (short)32765, "Game full" });
		else
		{
			Enter(r);
			Callback("OnJoinedRoom");
		}
	}

	static void Enter(Room r)
	{
		r.playerCount++;
		room = r;
		localPlayer.ID = 1;
		insideLobby = false;
	}

	static void Leave()
	{
		if (--room.playerCount == 0)
			rooms.Remove(room.name);   // the server closes a room when its last player leaves
		room = null;
		buffered.Clear();
		localPlayer.ID = -1;
	}

	/// <summary>Merges the string keys of propertiesToSet into target; a null value removes the key.</summary>
	internal static void Merge(Hashtable target, Hashtable propertiesToSet)
	{
		foreach (object key in new ArrayList(propertiesToSet.Keys))   // the files often pass the target itself
		{
			if (!(key is string))
				continue;
			if (propertiesToSet[key] == null)
				target.Remove(key);
			else
				target[key] = propertiesToSet[key];
		}
	}
	#endregion

	#region views, instantiation, RPC
	public static int AllocateViewID()
	{
		return Allocate(localPlayer.ID, ref lastViewSubId);
	}

	public static int AllocateSceneViewID()
	{
		return Allocate(0, ref lastSceneViewSubId);
	}

	static int Allocate(int owner, ref int lastSubId)
	{
		do
			lastSubId = lastSubId % (MAX_VIEW_IDS - 1) + 1;
		while (views.ContainsKey(owner * MAX_VIEW_IDS + lastSubId));
		return owner * MAX_VIEW_IDS + lastSubId;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Spawn(prefabName, position, rotation, false);
	}

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		return Spawn(prefabName, position, rotation, true);
	}

	/// <summary>Instantiates the prefab registered under prefabName; its PhotonViews get fresh ids (owned by the
	/// local player, or scene ids), then OnPhotonInstantiate reaches the scripts of the new object.</summary>
	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, bool sceneObject)
	{
		if (room == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionState: " + state);
			return null;
		}
		GameObject prefab = EngineHost.GetPrefab(prefabName) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". No prefab is registered under that name.");
			return null;
		}
		// As PUN does, the template's views get the ids first, so that the clone's views wake up with them.
		PhotonView[] templateViews = prefab.GetComponentsInChildren<PhotonView>(true);
		foreach (PhotonView view in templateViews)
			view.SetId(sceneObject ? AllocateSceneViewID() : AllocateViewID());
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		foreach (PhotonView view in templateViews)
			view.SetId(0);
		Send(go.GetComponents<MonoBehaviour>(), "OnPhotonInstantiate", new PhotonMessageInfo(localPlayer, time));
		return go;
	}

	internal static void Register(PhotonView view)
	{
		views[view.viewID] = view;
		Later(delegate { Replay(view); });
	}

	internal static void Unregister(PhotonView view)
	{
		PhotonView known;
		if (views.TryGetValue(view.viewID, out known) && known == view)
			views.Remove(view.viewID);
	}

	/// <summary>A view that came later with the id of buffered RPCs gets them, as a player joining later would.</summary>
	static void Replay(PhotonView view)
	{
		foreach (BufferedRpc rpc in buffered.ToArray())
		{
			if (view && rpc.viewID == view.viewID && !rpc.got.Contains(view))
			{
				rpc.got.Add(view);
				Execute(view, rpc.method, rpc.args, rpc.info);
			}
		}
	}

	internal static void RPC(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
	{
		if (room == null)
		{
			Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
			return;
		}
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered)
			return;   // no other player is in the room
		PhotonMessageInfo info = new PhotonMessageInfo(localPlayer, time);
		if (target == PhotonTargets.AllBuffered)
		{
			BufferedRpc rpc = new BufferedRpc { viewID = view.viewID, method = methodName, args = parameters, info = info };
			rpc.got.Add(view);
			buffered.Add(rpc);
		}
		Execute(view, methodName, parameters, info);
	}

	/// <summary>Calls the [PunRPC] methods of that name whose parameters fit the arguments (with a trailing
	/// PhotonMessageInfo or without) on every MonoBehaviour of the view's GameObject.</summary>
	static void Execute(PhotonView view, string methodName, object[] args, PhotonMessageInfo info)
	{
		object[] withInfo = new object[args.Length + 1];
		args.CopyTo(withInfo, 0);
		withInfo[args.Length] = info;
		int receivers = 0;
		foreach (MonoBehaviour mb in view.GetComponents<MonoBehaviour>())
		{
			foreach (MethodInfo m in Methods(mb.GetType(), methodName))
			{
				if (!Attribute.IsDefined(m, typeof(PunRPC), true))
					continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] call = Fits(ps, args) ? args : Fits(ps, withInfo) ? withInfo : null;
				if (call == null)
					continue;
				receivers++;
				try
				{
					m.Invoke(mb, call);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
		if (receivers == 0)
			Debug.LogError("PhotonView with ID " + view.viewID + " has no method \"" + methodName + "\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: "
				+ string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.GetType().Name)));
	}
	#endregion

	#region frames and messages
	/// <summary>Each frame (PhotonHandler): the server's answers due now, then OnPhotonSerializeView on the
	/// observed components of the local player's views, with a writing stream.</summary>
	internal static void Frame()
	{
		for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
		{
			Action answer = pending[0];
			pending.RemoveAt(0);
			answer();
		}
		if (room == null)
			return;
		foreach (PhotonView view in new List<PhotonView>(views.Values))
		{
			if (!view || !view.isMine || !view.gameObject.activeInHierarchy)
				continue;
			foreach (Component observed in view.ObservedComponents)
				if (observed is MonoBehaviour)
					Send(new[] { (MonoBehaviour)observed }, "OnPhotonSerializeView", new PhotonStream(true), new PhotonMessageInfo(localPlayer, time));
		}
	}

	static void Later(Action answer)
	{
		pending.Add(answer);
		if (!handler)
		{
			GameObject go = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
		}
	}

	/// <summary>A Photon callback to every active MonoBehaviour.</summary>
	static void Callback(string method, params object[] args)
	{
		Send(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(), method, args);
	}

	/// <summary>Calls the methods of that name (public or not, inherited too) that take these arguments, or none.
	/// An exception is logged and the others still get the message.</summary>
	static void Send(MonoBehaviour[] targets, string method, params object[] args)
	{
		foreach (MonoBehaviour target in targets)
		{
			if (!target)
				continue;
			foreach (MethodInfo m in Methods(target.GetType(), method))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != 0 && !Fits(ps, args))
					continue;
				try
				{
					m.Invoke(target, ps.Length == 0 ? null : args);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException.ToString());
				}
			}
		}
	}

	/// <summary>The methods of that name on the type and its bases, the most derived one of each signature.</summary>
	static MethodInfo[] Methods(Type type, string name)
	{
		MethodInfo[] found;
		if (methods.TryGetValue((type, name), out found))
			return found;
		List<MethodInfo> list = new List<MethodInfo>();
		HashSet<string> signatures = new HashSet<string>();
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == name && signatures.Add(string.Join(",", Array.ConvertAll(m.GetParameters(), p => p.ParameterType.FullName))))
					list.Add(m);
		found = list.ToArray();
		methods[(type, name)] = found;
		return found;
	}

	static bool Fits(ParameterInfo[] ps, object[] args)
	{
		if (ps.Length != args.Length)
			return false;
		for (int i = 0; i < ps.Length; i++)
		{
			Type t = ps[i].ParameterType;
			object a = args[i];
			if (a == null ? t.IsValueType : !(t.IsInstanceOfType(a) || t.IsEnum && Enum.GetUnderlyingType(t) == a.GetType()))
				return false;
		}
		return true;
	}
	#endregion
}

/// <summary>PUN's per-frame driver, on a DontDestroyOnLoad object "PhotonMono".</summary>
internal class PhotonHandler : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Frame();
	}
}
