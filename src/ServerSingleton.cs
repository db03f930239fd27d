/*
 * Holds static server settings, namely endpoint URLs, version data and switches for login and
 * queue use, for other code to read, plus RMQReceiveMessage, which wraps one received message
 * string.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ServerSingleton
{
    public static int m_versionId;

    public static bool b_ForbiteLogin;

    public static bool b_useRabbitMQ;

    public static string m_version = null;

    public static string url_account;
    public static string url_baseinfo;

    public static string url_addFriend;

    public static string url_activity;
    public static string url_publicmessage;
    public static string url_publictrigger;
    public static string url_privatemessage;

    public static string url_saveAndLoad;

    public static string url_publicSystemMessage;
    public static string url_privateSystemMessage;

    public static string url_rankList;
    public static string url_reportPlayer;

    public static string url_jjcRankList;

    public static string url_IosIapValidation;
    public static string url_YijieIapValidation;

    public static string url_YijieLogin;

    public static string url_sendValidationCodeToEmail;

    public static List<RMQReceiveMessage> rmqThreadList;
}

public class RMQReceiveMessage
{
    private List<string> rmqReceiveMessageList;
    public string message;

    /// <summary>
    /// The field is always null at this point, so the list starts with just msg; message holds the
    /// same string.
    /// </summary>
    public RMQReceiveMessage(string msg)
    {
        if (rmqReceiveMessageList == null)
            rmqReceiveMessageList = new List<string>();
        rmqReceiveMessageList.Add(msg);

        message = msg;
    }

    /// <summary>
    /// Assigning through the setter replaces the list, after which it need not contain message.
    /// </summary>
    public List<string> RmqReceiveMessageList
    {
        get { return rmqReceiveMessageList; }
        set { rmqReceiveMessageList = value; }
    }

    public string Message
    {
        get { return message; }
        set { message = value; }
    }
}
