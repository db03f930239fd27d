// Stand-in for Photon PUN classic 1.x (not served on NuGet): players, rooms, room options, RPC info and the
// serialization stream. The game server is a stand-in running locally, in the process (see PhotonNetwork.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonPlayer
{
	/// <summary>Actor number in the room: 1 in a room (the local player is the first and only one), -1 outside.</summary>
	public int ID { get; internal set; }
	public Hashtable customProperties { get; internal set; }

	internal PhotonPlayer()
	{
		ID = -1;
		customProperties = new Hashtable();
	}

	/// <summary>Merges the string keys into customProperties; a null value removes the key.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		PhotonNetwork.Merge(customProperties, propertiesToSet);
	}
}

/// <summary>A room as the lobby lists it: its name, max players and the lobby-listed properties only.</summary>
public class RoomInfo
{
	protected int maxPlayersField;

	public string name { get; protected set; }
	public Hashtable customProperties { get; protected set; }
	public int maxPlayers { get { return maxPlayersField; } }

	internal RoomInfo(string roomName, int max, Hashtable properties)
	{
		name = roomName;
		maxPlayersField = max;
		customProperties = properties;
	}
}

/// <summary>A room on the in-process server; PhotonNetwork.room is the one the local player is in.</summary>
public class Room : RoomInfo
{
	internal bool visible;
	internal int playerCount;
	internal string[] lobbyKeys;

	public bool open { get; set; }
	public new int maxPlayers { get { return maxPlayersField; } set { maxPlayersField = value; } }

	internal Room(string roomName, RoomOptions options) : base(roomName, options.MaxPlayers, new Hashtable())
	{
		visible = options.IsVisible;
		open = true;
		lobbyKeys = options.CustomRoomPropertiesForLobby ?? new string[0];
		if (options.CustomRoomProperties != null)
			PhotonNetwork.Merge(customProperties, options.CustomRoomProperties);
	}

	/// <summary>Merges the string keys into customProperties; a null value removes the key.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		PhotonNetwork.Merge(customProperties, propertiesToSet);
	}

	public void SetPropertiesListedInLobby(string[] propsListedInLobby)
	{
		lobbyKeys = propsListedInLobby;
	}

	/// <summary>What the lobby's room list shows of this room.</summary>
	internal RoomInfo ListedInLobby()
	{
		Hashtable listed = new Hashtable();
		foreach (string key in lobbyKeys)
			if (customProperties.ContainsKey(key))
				listed[key] = customProperties[key];
		return new RoomInfo(name, maxPlayers, listed);
	}
}

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsVisible = true;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

public enum PhotonTargets
{
	All,
	Others,
	AllBuffered,
	OthersBuffered,
}

public enum DisconnectCause
{
	MaxCcuReached = 32757,
}

public enum CloudRegionCode
{
	us = 1,
	asia = 2,
}

/// <summary>Marks a method that PhotonView.RPC may call by name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly double timestamp;

	internal PhotonMessageInfo(PhotonPlayer player, double time)
	{
		sender = player;
		timestamp = time;
	}
}

/// <summary>The stream OnPhotonSerializeView writes to (or reads from, on a receiving client).</summary>
public class PhotonStream
{
	readonly List<object> data = new List<object>();
	int next;

	public bool isWriting { get; private set; }

	internal PhotonStream(bool write)
	{
		isWriting = write;
	}

	public void SendNext(object obj)
	{
		if (!isWriting)
		{
			Debug.LogError("Error: you cannot write/send to a stream that is being read!");
			return;
		}
		data.Add(obj);
	}

	public object ReceiveNext()
	{
		if (isWriting)
		{
			Debug.LogError("Error: you cannot read this stream that you are writing!");
			return null;
		}
		return data[next++];
	}
}

/// <summary>The connection's peer, as far as the files look into it: its traffic counters.</summary>
public class NetworkingPeer
{
	public ExitGames.Client.Photon.TrafficStats TrafficStatsIncoming { get; private set; }
	public ExitGames.Client.Photon.TrafficStats TrafficStatsOutgoing { get; private set; }

	internal NetworkingPeer()
	{
		TrafficStatsIncoming = new ExitGames.Client.Photon.TrafficStats();
		TrafficStatsOutgoing = new ExitGames.Client.Photon.TrafficStats();
	}
}
