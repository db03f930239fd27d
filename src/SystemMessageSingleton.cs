using System.Collections.Generic;

/// <summary>
/// The system messages from the server (important notice, email, the normal list, the ones that
/// need the player's answer) and the ids of those already answered.
/// </summary>
public class SystemMessageSingleton
{
	public static MessageBase publicImportantMsg;
	public static MessageBase publicEmailMsg;
	public static PublicNormalMessageList publicNormalMsgList;
	public static PrivateNewMessageListSimp msgForPlayerResponNewList;
	public static List<string> responedMsg = new List<string>();

	public static bool b_comeFromAccountLevel;
	public static bool b_checkMsgAfterFinishGuide;

	/// <summary>
	/// Empties the lists; nothing is answered yet.
	/// </summary>
	public static void Initial()
	{
		publicNormalMsgList = new PublicNormalMessageList();
		publicNormalMsgList.msgList = new List<MessageNewBase>();
		msgForPlayerResponNewList = new PrivateNewMessageListSimp();
		msgForPlayerResponNewList.msgList = new List<MessageNewBaseSimp>();
		responedMsg = new List<string>();
	}
}
