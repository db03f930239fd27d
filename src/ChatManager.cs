/*
 * Wraps a Photon Chat client in a Unity component. InitialChatClient creates the client and
 * connects it under the player's UID. Update then pumps it every frame through Service, and the
 * IChatClientListener callbacks react to connection, friend-status and message events. Once
 * connected, OnConnected marks the player online, subscribes to the "World" channel with history,
 * and registers the friend list. Incoming public and private messages are passed to a
 * ChatMessageDistributer found in the scene. Most methods return immediately when
 * GamePlaySingleton.enablePhotonChat is false.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon.Chat;
using ExitGames.Client.Photon;
using DragonBone;
using EnhancedUI.EnhancedScroller;
using ApexGame;

/// <summary>
/// Chat manager.
/// </summary>
public class ChatManager : MonoBehaviour, IChatClientListener
{
	// Class Variables
	public string ChatAppId;

	/// <summary>
	/// The history length to fetch. 获取历史聊天记录的长度
	/// </summary>
	[SerializeField, Header ("------------------获取最近的聊天历史记录条数")] public int HistoryLengthToFetch;
	/// <summary>
	/// Stays null until InitialChatClient runs with a nonzero UID. Only Update and the quit and
	/// destroy hooks check it for null, so the other methods expect it to exist already.
	/// </summary>
	public ChatClient chatClient;
	/// <summary>
	/// Cleared on every successful connect; while true, a change to the Disconnected state makes
	/// OnChatStateChange reconnect.
	/// </summary>
	public bool b_Reconnect;
	/// <summary>
	/// Collects timestamped shutdown notes written by OnApplicationQuit and OnDestroy.
	/// </summary>
	private string status = string.Empty;

	public void InitialChatClient ()
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

		// Keeps Update, and so Service, running while the app is unfocused.
		Application.runInBackground = true;
		// Every initialisation starts with a fresh, empty friend chat list.
		SocialSingleton._friendChatData = new EnhancedUI.SmallList<ChatMessageBase> ();

		// A UID of 0 means no client is created; otherwise the UID string is the chat user id.
		if (PlayerSingleton.player_UID != 0) {
			chatClient = new ChatClient (this, ConnectionProtocol.Udp);
			chatClient.Connect (ChatAppId, "1.0", new AuthenticationValues (PlayerSingleton.player_UID.ToString ()));
		}
	}

	public void ReconnectChatClient ()
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        if (PlayerSingleton.player_UID != 0) {
			// Reuses the client built by InitialChatClient instead of creating a new one.
			chatClient.Connect (ChatAppId, "1.0", new AuthenticationValues (PlayerSingleton.player_UID.ToString ()));
		}
	}

	public void RefreshMyOnlineStatus ()
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        chatClient.SetOnlineStatus (ChatUserStatus.Online);
	}

	public void OnConnected ()
	{
		b_Reconnect = false;
		chatClient.SetOnlineStatus (ChatUserStatus.Online);
		// Asks the server for up to HistoryLengthToFetch past messages on "World" along with the
		// subscription.
		chatClient.Subscribe (new string[]{ "World" }, HistoryLengthToFetch);
		AddFriends ();
	}

	public void AddFriends ()
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        if (SocialSingleton._friendUidList != null) {
			// Registering friends with the server is what makes it send friend status changes to
			// OnStatusUpdate.
			chatClient.AddFriends (SocialSingleton._friendUidList.ToArray ());
		}
	}

    public void SubscribeAllFriendChannels()
    {
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        List<string> list = new List<string>();
        string[] array = new string[list.Count];
        list.CopyTo(array);
        chatClient.Subscribe(array);
    }

	public void SubscribeANewChannel (string channelname)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        chatClient.Subscribe (new string[]{ channelname });
	}

	public void UnsubscribeAChannel (string channelname)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        chatClient.Unsubscribe (new string[]{ channelname });
	}

	public void OnStatusUpdate (string user, int status, bool gotMessage, object message)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        if (status == (int)ChatUserStatus.Online) {
			SubscribeAllFriendChannels ();
		} else if (status == (int)ChatUserStatus.Offline) {
			// The private channel name joins the two UIDs with a colon. When Compare returns -1
			// for (own UID, user), the friend's id comes first; in every other case the player's
			// own UID comes first.
			string privatechannelname = null;
			if (PublicFunctions.Compare (PlayerSingleton.player_UID.ToString (), user) == -1) {
				privatechannelname = user + ":" + PlayerSingleton.player_UID.ToString ();
			} else {
                privatechannelname = PlayerSingleton.player_UID.ToString () + ":" + user;
			}
			chatClient.Unsubscribe (new string[] { privatechannelname });
		}
	}

	public void OnApplicationQuit ()
	{
		// Appends the current game time to the diagnostic text.
		status += "\n   OnApplicationQuit     " + GameTimeSingleton.now ().ToString ();
		if (chatClient != null) {
			status += ("\n   OnApplicationQuit      Disconnect");
			chatClient.Disconnect ();
		}
	}

	public void OnDestroy ()
	{
		status += "\n   OnDestroy     " + GameTimeSingleton.now ().ToString ();
		if (chatClient != null) {
			status += ("\n   OnDestroy  Disconnect");
			chatClient.Disconnect ();
		}
	}

	/// <summary>
	/// To update the ChatClient state.
	/// </summary>
	public void Update ()
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        if (chatClient != null) {
			// Service sends queued operations and delivers incoming events to the callbacks, so
			// messages only flow while it is called.
			chatClient.Service ();
		}
	}

	public bool SendMessagePublic (String message, string channelname = null)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return false;
        }

        // Uses the world channel only when no channel is given, the world name is set and there is
        // no custom room name; every other case publishes to channelname as passed. The result is
        // PublishMessage's own success flag.
        if (string.IsNullOrEmpty (channelname) && !string.IsNullOrEmpty (SocialSingleton.ChatChannel_World)  && string.IsNullOrEmpty (PUNSingleton.customRoomName)) {
			return chatClient.PublishMessage (SocialSingleton.ChatChannel_World, message);
		} else {
			return chatClient.PublishMessage (channelname, message);
		}
	}

	public void SendMessagePrivate (string target, String message)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        // Private messages are only sent once a world channel name is known.
        if (!string.IsNullOrEmpty (SocialSingleton.ChatChannel_World)) {
			chatClient.SendPrivateMessage (target, message);
		}
	}

	public void DebugReturn (DebugLevel level, string message)
	{ //debug
		// Only error messages beginning with "PublishMessage" trigger a reconnect; all other debug
		// output is ignored.
		if (level == DebugLevel.ERROR && message.StartsWith ("PublishMessage", StringComparison.Ordinal)) {
			ReconnectChatClient ();
		}
	}


	public void OnDisconnected ()
	{
		Debug.Log ("！！聊天链接断开~~~！！");
	}

	public void OnChatStateChange (ChatState state)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        if (state == ChatState.Disconnected && b_Reconnect) {
			ReconnectChatClient ();
		}
	}

	public void OnSubscribed (String[] channels, Boolean[] results)
	{
	}


	/// <summary>
	/// About all of the channels unsubscribed
	/// </summary>
	/// <param name="channels">Channels.</param>
	public void OnUnsubscribed (String[] channels)
	{
	}

	/// <summary>
	/// Gets the public message.
	/// </summary>
	/// <param name="channelName">Channel name.</param>
	/// <param name="senders">Senders.</param>
	/// <param name="messages">Messages.</param>
	public void OnGetMessages (string channelName, string[] senders, object[] messages)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        // Looks up the distributer again on every batch; the scene must contain one, or the cast
        // result is null and the next call fails.
        ChatMessageDistributer CMD = (ChatMessageDistributer)FindObjectOfType (typeof(ChatMessageDistributer));//特殊处理
		CMD.GetPublicMessage (channelName, senders, messages);
	}

	/// <summary>
	/// Gets the private message.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="message">Message.</param>
	/// <param name="channelName">Channel name.</param>
	public void OnPrivateMessage (string sender, object message, string channelName)
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        ChatMessageDistributer CMD = (ChatMessageDistributer)FindObjectOfType (typeof(ChatMessageDistributer));//特殊处理
		// The message payload is reduced to its ToString text before it is handed on.
		CMD.GetPrivateMessage (sender, message.ToString (), channelName);
	}

	/// <summary>
	/// Gets the chat history.
	/// </summary>
	public void GetChatHistory ()
	{
        if (!GamePlaySingleton.enablePhotonChat)
        {
            return;
        }

        if (!string.IsNullOrEmpty (SocialSingleton.ChatChannel_World)) {
			string[] oldhistoryChannel = {
				SocialSingleton.ChatChannel_World
			};
			// Subscribing again with a history length makes the server resend recent world
			// messages, which arrive through OnGetMessages.
			chatClient.Subscribe (oldhistoryChannel, HistoryLengthToFetch);
		}
	}
}
