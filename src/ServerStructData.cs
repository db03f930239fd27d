/*
 * Plain data shapes for friend requests and system messages; SystemMessageData wraps a list of
 * SystemMessageBase.
 */
using System;
using System.Collections.Generic;

//============DTO Structure START============
[Serializable]
public class FriendRequestMsgBase
{
    public int id;

    public string askuid;
    public string askuun;
    public string askdeviceid;

    public string targetuid;
    public string targetuun;
    public string targetdeviceid;

    public string requeststatus;

    /// <summary>
    /// Stays 0 unless data supplies or code sets another value.
    /// </summary>
    public int messageIndex = 0;
}

public class SystemMessageData
{
    public List<SystemMessageBase> systemMessage;
}

[Serializable]
public class SystemMessageBase
{
    public int id;
    public string title;
    public string content;
    public string version;
    public int pop;
    public int n_d;
    public int n_e;
    public int r_h;
    public int n_h;
    public int r_w;
    public int n_w;
    public int r_ho;
    public int n_ho;
    public bool b_read;
}
