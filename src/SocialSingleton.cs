using System.Collections.Generic;
using EnhancedUI;

/// <summary>
/// Friends (uid list and base info), the friend and battle requests waiting to be shown, and the
/// chat logs (friend, world and room).
/// </summary>
public class SocialSingleton
{
	public static List<string> _friendUidList = new List<string>();
	public static List<FriendDataBase> _friendList = new List<FriendDataBase>();
	/// <summary>
	/// Requests in arrival order; ServerMessageManager shows them one at a time.
	/// </summary>
	public static List<FriendRequestMsgBase> friendRequestMessageList = new List<FriendRequestMsgBase>();

	public static SmallList<ChatMessageBase> _friendChatData = new SmallList<ChatMessageBase>();
	public static FriendDataBase ChattingFriendData;
	public static string LatestChattingFriendUid;

	public static string ChatChannel_World = "World";
	public static List<UserInteractionDto> worldChatMessageList;
	public static string latestWorldChatMessage;
	/// <summary>
	/// Time.time before which no world message may be sent.
	/// </summary>
	public static float latestSendWorldChatTimer;

	public static List<RoomChatMessageBase> _roomChatMessage = new List<RoomChatMessageBase>();

	public static void RefreshServerDataFromUserDto_FriendUidList(List<string> frienduidlist)
	{
		_friendUidList = frienduidlist == null ? new List<string>() : new List<string>(frienduidlist);
		RefreshDuplicateFriendUidList();
	}

	/// <summary>
	/// The friends' base info, in the server's order; everyone shows offline until their echo.
	/// </summary>
	public static void RefreshServerDataFromUserDto_FriendBaseinfoList(List<ReadUserBaseInfoDto> baseinfolist)
	{
		_friendList = new List<FriendDataBase>();
		if (baseinfolist == null)
			return;
		for (int i = 0; i < baseinfolist.Count; i++)
		{
			AddNewFriendBaseInfo(baseinfolist[i]);
		}
	}

	/// <summary>
	/// Adds or replaces the base info of one player.
	/// </summary>
	public static void AddNewFriendBaseInfo(ReadUserBaseInfoDto baseinfo)
	{
		RemoveFriendBaseInfo(baseinfo.uid.ToString());
		_friendList.Add(new FriendDataBase()
		{
			friendBaseData = PlayerSingleton.PlayerBaseInfoDto_To_ServeDataPlayerBase(baseinfo),
			b_newMsg = false,
		});
	}

	public static void RemoveFriendBaseInfo(string uid)
	{
		_friendList.RemoveAll(f => f.friendBaseData.uid.ToString() == uid);
	}

	public static void AddNewFriendUid(string uid)
	{
		if (!_friendUidList.Contains(uid))
			_friendUidList.Add(uid);
	}

	public static void RemoveFriendUid(string uid)
	{
		_friendUidList.RemoveAll(u => u == uid);
	}

	/// <summary>
	/// Drops repeated uids (first kept) and the base info of anyone no longer a friend.
	/// </summary>
	public static void RefreshDuplicateFriendUidList()
	{
		List<string> uids = new List<string>();
		for (int i = 0; i < _friendUidList.Count; i++)
		{
			if (!uids.Contains(_friendUidList[i]))
				uids.Add(_friendUidList[i]);
		}
		_friendUidList = uids;
		_friendList.RemoveAll(f => !uids.Contains(f.friendBaseData.uid.ToString()));
	}

	/// <summary>
	/// content is the request's status: "0" someone asks to be friends, "delt" someone removed the
	/// player, and "1" / "-1" / "2" answer the player's own request (accepted, rejected, removed).
	/// A request from someone already a friend is agreed at once instead of being queued.
	/// </summary>
	public static void RefreshServeDataFromDto_InvitationMessage_Friend(UserInteractionDto info, RabbitMQClientManager rabbitmqclientmanager)
	{
		string uid = info.uid.ToString();
		if (info.content == "0" && _friendUidList.Contains(uid))
		{
			rabbitmqclientmanager.FriendInteractions_Agree(info.deviceid + "." + uid);
			return;
		}

		FriendRequestMsgBase msg = new FriendRequestMsgBase();
		msg.requeststatus = info.content;
		if (info.content == "0" || info.content == "delt")
		{
			msg.askuid = uid;
			msg.askuun = info.nickname;
			msg.askdeviceid = info.deviceid;
			msg.targetuid = PlayerSingleton.player_UID.ToString();
			msg.targetuun = PlayerSingleton.player_UUN;
			msg.targetdeviceid = PlayerSingleton.player_DeviceID;
		}
		else
		{
			msg.askuid = PlayerSingleton.player_UID.ToString();
			msg.askuun = PlayerSingleton.player_UUN;
			msg.askdeviceid = PlayerSingleton.player_DeviceID;
			msg.targetuid = uid;
			msg.targetuun = info.nickname;
			msg.targetdeviceid = info.deviceid;
		}
		friendRequestMessageList.Add(msg);
	}

	/// <summary>
	/// content is "roomname#creation time" for an invitation, or "rjb" when the friend declined the
	/// player's. An invitation that arrives during a battle (in a room) is declined at once. Returns
	/// true for a new message to show (an invitation waiting for an answer, or a refusal).
	/// </summary>
	public static bool RefreshServeDataFromDto_InvitationMessage_Battle(UserInteractionDto info, RabbitMQClientManager rabbitmqclientmanager)
	{
		string uid = info.uid.ToString();
		if (info.content != "rjb" && PhotonNetwork.inRoom)
		{
			rabbitmqclientmanager.FriendInteractions_RejectBattle(info.deviceid + "." + uid);
			return false;
		}
		if (friendRequestMessageList.Exists(m => m.askuid == uid && m.requeststatus == info.content))
			return false;

		friendRequestMessageList.Add(new FriendRequestMsgBase()
		{
			askuid = uid,
			askuun = info.nickname,
			askdeviceid = info.deviceid,
			targetuid = PlayerSingleton.player_UID.ToString(),
			targetuun = PlayerSingleton.player_UUN,
			targetdeviceid = PlayerSingleton.player_DeviceID,
			requeststatus = info.content,
		});
		return true;
	}

	/// <summary>
	/// A friend's chat message: logged, and the friend marked as having an unread message.
	/// </summary>
	public static void RefreshServeDataFromDto_ChatMessage(UserInteractionDto info)
	{
		string uid = info.uid.ToString();
		_friendChatData.Add(new ChatMessageBase()
		{
			senderuid = uid,
			sendername = info.nickname,
			senderdeviceid = info.deviceid,
			receiveruid = PlayerSingleton.player_UID.ToString(),
			receivername = PlayerSingleton.player_NickName,
			receiverdeviceid = PlayerSingleton.player_DeviceID,
			message = info.content,
		});
		for (int i = 0; i < _friendList.Count; i++)
		{
			if (_friendList[i].friendBaseData.uid.ToString() == uid)
				_friendList[i].b_newMsg = true;
		}
		LatestChattingFriendUid = uid;
	}
}
