/*
 * Keeps the client's outgoing message-queue state in static fields: pending request messages,
 * unique by sequence and mirrored to ObscuredPrefs under "RMQMessageRequest", pending purchase
 * DTOs unique by localseq, and one iOS purchase request saved under its own key.
 * GetRMQMessageRequest rebuilds the pending list from storage, the add and remove methods rewrite
 * storage after each change, and a response clears the request whose sequence equals its reqseq.
 * CompareLatestTimestamp keeps the latest timestamp per write-response action so older responses
 * can be told from newer ones.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// One latest-seen timestamp per write-response action, filled by CompareLatestTimestamp; each
/// starts at 0.
/// </summary>
[Serializable]
public class ActionSharedNum
{
    public long n_writebaseinfo;
    public long n_writeheroinfo;
    public long n_writeweaponinfo;
    public long n_writeskininfo;
    public long n_writemissioninfo;
    public long n_writemissionsummary;
    public long n_writeachievement;
    public long n_writeclaiminfo;
    public long n_writecareerinfo;
    public long n_writecupinfo;
    public long n_writegameplayinfo;
    public long n_writefrienduidlist;
    public long n_writeusershopinfo;
}

public class RabbitMQSingleton
{
    /// <summary>
    /// Created on first use inside CompareLatestTimestamp.
    /// </summary>
    public static ActionSharedNum latestMessageTimestamp;

    /// <summary>
    /// Pending request messages; the stored copy is rewritten on every add and remove.
    /// </summary>
    public static List<RMQMessageDtoReq> rmqMessageRequestList;

    public static UserPurchaseDto rmqPurchaseRequest_IOS;
    /// <summary>
    /// Add and remove for purchases change only this in-memory list and do not write it to storage.
    /// </summary>
    public static List<UserPurchaseDto> rmqPurchaseRequestList;

    public RabbitMQSingleton()
    {
    }

    public static void DeletePurchaseRequest_IOS()
    {
        ObscuredPrefs.DeleteKey("PurchaseRequest_IOS");
    }

    public static void SetPurchaseRequest_IOS()
    {
        // A null request is stored as an empty string.
        string str = rmqPurchaseRequest_IOS == null ? string.Empty : JsonUtility.ToJson(rmqPurchaseRequest_IOS);
        ObscuredPrefs.SetString("PurchaseRequest_IOS", str);
    }

    public static void GetPurchaseRequest_IOS()
    {
        string data = ObscuredPrefs.GetString("PurchaseRequest_IOS");
        rmqPurchaseRequest_IOS = JsonUtility.FromJson<UserPurchaseDto>(data);
    }

    public static void AddPurchaseInfoToList(UserPurchaseDto message)
    {
        // Created on first use; a message whose localseq is already queued is ignored, so
        // duplicates never enter the list.
        if (rmqPurchaseRequestList == null)
            rmqPurchaseRequestList = new List<UserPurchaseDto>();

        if (rmqPurchaseRequestList != null && rmqPurchaseRequestList.Count > 0)
        {
            for (int i = 0; i < rmqPurchaseRequestList.Count; i++)
            {
                if (rmqPurchaseRequestList[i].localseq == message.localseq)
                    return;
            }
        }
        rmqPurchaseRequestList.Add(message);
    }

    public static void RemovePurchaseInfoFromList(UserPurchaseDto message)
    {
        if (rmqPurchaseRequestList != null && rmqPurchaseRequestList != null && rmqPurchaseRequestList.Count > 0)
        {
            for (int i = 0; i < rmqPurchaseRequestList.Count; i++)
            {
                if (rmqPurchaseRequestList[i].localseq == message.localseq)
                {
                    // Only the first entry with a matching localseq is removed; no match leaves
                    // the list unchanged.
                    rmqPurchaseRequestList.Remove(rmqPurchaseRequestList[i]);
                    break;
                }
            }
        }
    }

    public static void DeleteRMQMessageRequestList()
    {
        ObscuredPrefs.DeleteKey("RMQMessageRequest");
    }

    public static void SetRMQMessageRequest()
    {
        // A null or empty list is written as an empty string, which GetRMQMessageRequest reads
        // back as no pending requests.
        string str = rmqMessageRequestList == null || rmqMessageRequestList.Count == 0 ? string.Empty : PublicFunctions.SerializeObject(rmqMessageRequestList);
        ObscuredPrefs.SetString("RMQMessageRequest", str);
    }

    public static bool GetRMQMessageRequest()
    {
        // The list is replaced, not merged, so anything queued in memory before this call is
        // dropped in favour of the stored copy.
        rmqMessageRequestList = new List<RMQMessageDtoReq>();
        string requestlist = ObscuredPrefs.GetString("RMQMessageRequest");
        if (!string.IsNullOrEmpty(requestlist))
        {
            // Stored with Newtonsoft by SetRMQMessageRequest, so it is read back as a JArray and
            // each field copied by name; content stays a JToken.
            JArray UserBase = PublicFunctions.DeserializeObject<JArray>(requestlist);
            if (UserBase != null && UserBase.Count > 0)
            {
                for (int i = 0; i < UserBase.Count; i++)
                {
                    rmqMessageRequestList.Add(new RMQMessageDtoReq()
                    {
                        action   = (string) UserBase[i]["action"],
                        deviceid = (string) UserBase[i]["deviceid"],
                        sequence = (int) UserBase[i]["sequence"],
                        timestamp = (int) UserBase[i]["timestamp"],
                        content = UserBase[i]["content"],
                        crc = (string) UserBase[i]["crc"]
                    });
                }
            }
        }
        // True when at least one stored request was restored.
        return rmqMessageRequestList != null && rmqMessageRequestList.Count > 0;
    }

    public static void AddRequestMessageToList(RMQMessageDtoReq message)
    {
        if (rmqMessageRequestList == null)
            rmqMessageRequestList = new List<RMQMessageDtoReq>();

        if (rmqMessageRequestList != null && rmqMessageRequestList.Count > 0)
        {
            for (int i = 0; i < rmqMessageRequestList.Count; i++)
            {
                // Requests are unique by sequence; a repeat returns before the save.
                if (rmqMessageRequestList[i].sequence == message.sequence)
                    return;
            }
        }
        rmqMessageRequestList.Add(message);

        // Saved at once so the pending request is kept in ObscuredPrefs across sessions.
        SetRMQMessageRequest();
    }

    public static void RemoveRequestMessageFromList(RMQMessageDtoRet message)
    {
        if (rmqMessageRequestList != null && rmqMessageRequestList != null)
        {
            if (rmqMessageRequestList.Count > 0)
            {
                for (int i = 0; i < rmqMessageRequestList.Count; i++)
                {
                    // The response's reqseq names the request it answers; the first match is
                    // removed.
                    if (rmqMessageRequestList[i].sequence == message.reqseq)
                    {
                        rmqMessageRequestList.Remove(rmqMessageRequestList[i]);
                        break;
                    }
                }
            }
        }

        // Storage is rewritten even when nothing matched.
        SetRMQMessageRequest();
    }

    public static bool CompareLatestTimestamp(string action, long timestmp)
    {
        // -1 is rejected before the game clock or any stored timestamp is touched.
        if (timestmp == -1)
        {
            return false;
        }
        GameTimeSingleton.RefreshLocalTime(timestmp);
        if (latestMessageTimestamp == null)
        {
            latestMessageTimestamp = new ActionSharedNum();
        }
        long timeRec = 0;
        // Each known action swaps its stored timestamp for the new one and keeps the previous for
        // the comparison; the stored value is replaced even when the new one is older.
        if (action == "WriteBaseInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writebaseinfo;
            latestMessageTimestamp.n_writebaseinfo = timestmp;
        }
        else if (action == "WriteHeroInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writeheroinfo;
            latestMessageTimestamp.n_writeheroinfo = timestmp;
        }
        else if (action == "WriteWeaponInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writeweaponinfo;
            latestMessageTimestamp.n_writeweaponinfo = timestmp;
        }
        else if (action == "WriteSkinInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writeskininfo;
            latestMessageTimestamp.n_writeskininfo = timestmp;
        }
        else if (action == "WriteMissionInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writemissioninfo;
            latestMessageTimestamp.n_writemissioninfo = timestmp;
        }
        else if (action == "WriteMissionSummaryRsp")
        {
            timeRec = latestMessageTimestamp.n_writemissionsummary;
            latestMessageTimestamp.n_writemissionsummary = timestmp;
        }
        else if (action == "WriteArchievementInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writeachievement;
            latestMessageTimestamp.n_writeachievement = timestmp;
        }
        else if (action == "WriteClaimInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writeclaiminfo;
            latestMessageTimestamp.n_writeclaiminfo = timestmp;
        }
        else if (action == "WriteCareerInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writecareerinfo;
            latestMessageTimestamp.n_writecareerinfo = timestmp;
        }
        else if (action == "WriteCupInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writecupinfo;
            latestMessageTimestamp.n_writecupinfo = timestmp;
        }
        else if (action == "WriteGamePlayInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writegameplayinfo;
            latestMessageTimestamp.n_writegameplayinfo = timestmp;
        }
        else if (action == "WriteFriendListInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writefrienduidlist;
            latestMessageTimestamp.n_writefrienduidlist = timestmp;
        }
        else if (action == "WriteUserShopInfoRsp")
        {
            timeRec = latestMessageTimestamp.n_writeusershopinfo;
            latestMessageTimestamp.n_writeusershopinfo = timestmp;
        }
        else
        {
            // Actions not listed are not tracked and always pass.
            return true;
        }

        // Accepts equal or later timestamps: stored 500 with new 500 or 600 gives true, new 400
        // gives false; an action's first message compares against 0.
        return timeRec <= timestmp;
    }
}
