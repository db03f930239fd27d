using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

/// <summary>
/// Add-a-friend page of UIPanel_Communication: the uid typed in is searched (HTTP "sruid"), and
/// the id found gets a friend request ("adfd"), unless it is already a friend. As everywhere in
/// ServerConnectManager, both requests are sent only when RabbitMQ is not in use.
/// </summary>
public class UIPanel_SearchFriend : ServerConnectManager, ServerConnectInterface_SearchFriend, ServerConnectInterface_AddFriend
{
	public InputField input_SearchUid;
	public GameObject panel_Result;
	public Text txt_Result;

	public void Initial(CC_GameManager gamemanager)
	{
		this.serverlistener_searchfriend = this;
		this.serverlistener_addfriend = this;
		input_SearchUid.text = string.Empty;
		txt_Result.text = string.Empty;
		panel_Result.SetActive(false);
	}

	[SkipRename]
	public void BttnClick_Search()
	{
		// A guest (no password or nickname) cannot add friends, as in the battle history pop-up.
		if (string.IsNullOrEmpty(PlayerSingleton.player_PSW) || string.IsNullOrEmpty(PlayerSingleton.player_NickName))
		{
			ShowResult(StrUtil.GetText(FileType.Common, "您是游客不能添加好友，请先转正！"));
			return;
		}
		if (string.IsNullOrEmpty(input_SearchUid.text))
		{
			return;
		}
		this.SearchFriend(input_SearchUid.text, null);
	}

	[SkipRename]
	public void BttnClick_CloseResult()
	{
		panel_Result.SetActive(false);
	}

	void ShowResult(string result)
	{
		panel_Result.SetActive(true);
		txt_Result.text = result;
	}

	public void OnSearchedFriend()
	{
		// The answer comes in quotes; "0" means no such player.
		result_SearchFriend = result_SearchFriend.Replace("\"", string.Empty);
		if (result_SearchFriend == "0")
		{
			ShowResult(StrUtil.GetText(FileType.Common, "该用户名不存在"));
			return;
		}
		if (SocialSingleton._friendUidList != null && SocialSingleton._friendUidList.Contains(result_SearchFriend))
		{
			ShowResult(StrUtil.GetText(FileType.Common, "你们本就是好友噢"));
			return;
		}
		this.FriendInteractions_Add(result_SearchFriend);
	}

	public void OnSearchedFriendFailed()
	{
		ShowResult(StrUtil.GetText(FileType.Common, "请求失败"));
	}

	public void OnSendAskRequest(string result)
	{
		if (result == "0")
		{
			return;
		}
		ShowResult(StrUtil.GetText(FileType.Common, "好友请求已发送"));
	}

	public void OnAskRequestFriendFailed()
	{
		ShowResult(StrUtil.GetText(FileType.Common, "好友请求失败"));
	}
}
