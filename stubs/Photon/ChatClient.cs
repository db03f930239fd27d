// Stand-in for Photon Chat (ExitGames.Client.Photon.Chat, not served on NuGet): the chat server runs locally,
// in the process. Every ChatClient shares one registry of channels (subscribers and history) and of connected
// users; what the server sends a client reaches its IChatClientListener when the client calls Service().
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Chat
{
	public interface IChatClientListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnDisconnected();
		void OnConnected();
		void OnChatStateChange(ChatState state);
		void OnGetMessages(string channelName, string[] senders, object[] messages);
		void OnPrivateMessage(string sender, object message, string channelName);
		void OnSubscribed(string[] channels, bool[] results);
		void OnUnsubscribed(string[] channels);
		void OnStatusUpdate(string user, int status, bool gotMessage, object message);
	}

	/// <summary>
	/// Only four chat states exist in this stub; Photon also has name-server and authentication
	/// states, which this stub never enters.
	/// </summary>
	public enum ChatState
	{
		Uninitialized,
		ConnectingToFrontEnd,
		ConnectedToFrontEnd,
		Disconnected,
	}

	public static class ChatUserStatus
	{
		/// <summary>
		/// Only Offline and Online are defined here; Photon also defines further status constants
		/// between and after these values.
		/// </summary>
		public const int Offline = 0;
		public const int Online = 2;
	}

	public class AuthenticationValues
	{
		public string UserId { get; set; }

		public AuthenticationValues(string userId)
		{
			UserId = userId;
		}
	}

	public class ChatClient
	{
		class Channel
		{
			public readonly List<ChatClient> subscribers = new List<ChatClient>();
			public readonly List<string> senders = new List<string>();
			public readonly List<object> messages = new List<object>();
		}

		static readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();
		static readonly List<ChatClient> connected = new List<ChatClient>();

		readonly IChatClientListener listener;
		readonly List<Action> pending = new List<Action>();   // what the server sent, delivered by Service()
		readonly List<string> friends = new List<string>();
		string userId;
		int status = ChatUserStatus.Offline;

		public ChatState State { get; private set; }

		/// <summary>
		/// The protocol argument is ignored here; in Photon it selects the transport.
		/// </summary>
		public ChatClient(IChatClientListener listener, ConnectionProtocol protocol)
		{
			this.listener = listener;
		}

		/// <summary>
		/// appId and appVersion are ignored and no server is contacted, unlike Photon, which
		/// authenticates through its name server before reaching the front end.
		/// </summary>
		public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
		{
			userId = authValues.UserId;
			State = ChatState.ConnectingToFrontEnd;
			pending.Add(delegate
			{
				if (!connected.Contains(this))
					connected.Add(this);
				State = ChatState.ConnectedToFrontEnd;
				listener.OnChatStateChange(State);
				listener.OnConnected();
			});
			return true;
		}

		/// <summary>Delivers what the server sent since the last call.</summary>
		public void Service()
		{
			for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
			{
				Action received = pending[0];
				pending.RemoveAt(0);
				received();
			}
		}

		public void Disconnect()
		{
			if (State != ChatState.ConnectedToFrontEnd && State != ChatState.ConnectingToFrontEnd)
				return;
			pending.Clear();
			connected.Remove(this);
			foreach (Channel channel in channels.Values)
				channel.subscribers.Remove(this);
			status = ChatUserStatus.Offline;
			TellFriendsOf(status);
			State = ChatState.Disconnected;
			pending.Add(delegate
			{
				listener.OnChatStateChange(State);
				listener.OnDisconnected();
			});
		}

		/// <summary>Subscribes, then OnSubscribed and, per channel, the last messagesFromHistory messages (-1: all)
		/// through OnGetMessages.</summary>
		public bool Subscribe(string[] channels)
		{
			return Subscribe(channels, 0);
		}

		public bool Subscribe(string[] channels, int messagesFromHistory)
		{
			if (!CanChat("Subscribe") || channels == null || channels.Length == 0)
				return false;
			bool[] results = new bool[channels.Length];
			List<Action> history = new List<Action>();
			for (int i = 0; i < channels.Length; i++)
			{
				Channel channel = Get(channels[i]);
				if (!channel.subscribers.Contains(this))
					channel.subscribers.Add(this);
				results[i] = true;
				int count = messagesFromHistory < 0 ? channel.messages.Count : Math.Min(messagesFromHistory, channel.messages.Count);
				if (count == 0)
					continue;
				string name = channels[i];
				string[] senders = channel.senders.GetRange(channel.senders.Count - count, count).ToArray();
				object[] messages = channel.messages.GetRange(channel.messages.Count - count, count).ToArray();
				history.Add(delegate { listener.OnGetMessages(name, senders, messages); });
			}
			pending.Add(delegate { listener.OnSubscribed(channels, results); });
			pending.AddRange(history);
			return true;
		}

		public bool Unsubscribe(string[] channels)
		{
			if (!CanChat("Unsubscribe") || channels == null || channels.Length == 0)
				return false;
			foreach (string name in channels)
				Get(name).subscribers.Remove(this);
			pending.Add(delegate { listener.OnUnsubscribed(channels); });
			return true;
		}

		/// <summary>Keeps the message in the channel's history and sends it to every subscriber (the sender too).</summary>
		public bool PublishMessage(string channelName, object message)
		{
			if (!CanChat("PublishMessage") || string.IsNullOrEmpty(channelName) || message == null)
				return false;
			Channel channel = Get(channelName);
			channel.senders.Add(userId);
			channel.messages.Add(message);
			string sender = userId;
			foreach (ChatClient client in channel.subscribers)
			{
				ChatClient to = client;
				to.pending.Add(delegate { to.listener.OnGetMessages(channelName, new[] { sender }, new[] { message }); });
			}
			return true;
		}

		/// <summary>Sends to every connected client of user target and back to the sender; the channel name is
		/// "own id:other id" on each side.</summary>
		public bool SendPrivateMessage(string target, object message)
		{
			if (!CanChat("SendPrivateMessage") || string.IsNullOrEmpty(target) || message == null)
				return false;
			string sender = userId;
			foreach (ChatClient client in connected)
			{
				ChatClient to = client;
				if (to != this && to.userId == target)
					to.pending.Add(delegate { to.listener.OnPrivateMessage(sender, message, to.userId + ":" + sender); });
			}
			pending.Add(delegate { listener.OnPrivateMessage(sender, message, sender + ":" + target); });
			return true;
		}

		/// <summary>Users who added this one as a friend get OnStatusUpdate.</summary>
		public bool SetOnlineStatus(int status)
		{
			if (!CanChat("SetOnlineStatus"))
				return false;
			this.status = status;
			TellFriendsOf(status);
			return true;
		}

		/// <summary>Adds friends; the status of each one connected and not offline comes back through OnStatusUpdate.</summary>
		public bool AddFriends(string[] friends)
		{
			if (!CanChat("AddFriends") || friends == null || friends.Length == 0)
				return false;
			foreach (string friend in friends)
			{
				if (!this.friends.Contains(friend))
					this.friends.Add(friend);
				foreach (ChatClient client in connected)
				{
					if (client.userId != friend || client.status == ChatUserStatus.Offline)
						continue;
					int friendStatus = client.status;
					pending.Add(delegate { listener.OnStatusUpdate(friend, friendStatus, false, null); });
				}
			}
			return true;
		}

		bool CanChat(string operation)
		{
			if (State == ChatState.ConnectedToFrontEnd)
				return true;
			listener.DebugReturn(DebugLevel.ERROR, operation + " called while not connected to front end server.");
			return false;
		}

		void TellFriendsOf(int newStatus)
		{
			string user = userId;
			foreach (ChatClient client in connected)
			{
				ChatClient to = client;
				if (to != this && to.friends.Contains(user))
					to.pending.Add(delegate { to.listener.OnStatusUpdate(user, newStatus, false, null); });
			}
		}

		static Channel Get(string name)
		{
			Channel channel;
			if (!channels.TryGetValue(name, out channel))
			{
				channel = new Channel();
				channels[name] = channel;
			}
			return channel;
		}
	}
}
