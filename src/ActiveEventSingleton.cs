/*
 * Keeps the client's view of server-driven activities in static lists and rebuilds them from DTOs.
 * A full refresh clears every list and filters each event by platform, version, channel and time
 * window. It converts each surviving event and its sub-events, then routes it by action and type
 * into the popup, important, roll, system-email and promotion lists. A single pushed event passes
 * the same filter and is merged into the existing lists in place, creating any list that is still
 * null. Most paths end by rebuilding the discount product list from the cost-conditioned
 * sub-events of the promotion and system-email groups. All state is static and shared, so readers
 * see whatever the last refresh or merge left.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ActiveEventSingleton 
{
    #region 

    /// <summary>
    /// Filled only by the full refresh, with every accepted event whose action is popup, whatever
    /// its type, so the same object can also sit in one of the other lists.
    /// </summary>
    public static List<ServeData_ActiveEvent> popUpMessageList;
	/// <summary>
	/// Holds IMPORTANT events. The single-event merge also appends any event whose action is 1 or 2
	/// here, without checking its id.
	/// </summary>
	public static List<ServeData_ActiveEvent> importMesageList;
    /// <summary>
    /// Holds ROLLMessage events. Each of these also gets a one-activity group in SystemEmailList.
    /// </summary>
    public static List<ServeData_ActiveEvent> rollMessageList;
    /// <summary>
    /// Rebuilt from scratch by RefreshDiscountList on each call, keyed by sub-event eventid.
    /// </summary>
    public static List<ServeData_AntiDiscountProduct> discountProductList;
    /// <summary>
    /// One-activity groups for EMail and ROLLMessage events, matched and replaced by the eventid of
    /// the group's first sub-event.
    /// </summary>
    public static List<ServeData_ActivePromotion> SystemEmailList;
	/// <summary>
	/// Groups of every other event type, keyed by sharedType. These methods add a new group only
	/// when no group of that type exists yet, so each type has at most one group.
	/// </summary>
	public static List<ServeData_ActivePromotion> activePromotionList;


	/// <summary>
	/// Returns true as soon as any sub-event in any system-email group has status 0, and false when
	/// the list is null or empty. It assumes every group's activities and activeEvents lists are
	/// non-null.
	/// </summary>
	public static bool CheckNewSystemMessageAvailable()
	{
		if (SystemEmailList != null)
		{
			for (int i = 0; i < SystemEmailList.Count; i++)
			{
				for (int j = 0; j < SystemEmailList[i].activities.Count; j++)
				{
					for (int z = 0; z < SystemEmailList[i].activities[j].activeEvents.Count;z++)
					{
						if (SystemEmailList[i].activities[j].activeEvents[z].status == 0)
							return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rebuilds every list from a complete server snapshot, so entries absent from events
	/// disappear. Its result is true only when at least one IMPORTANT event passed the filters. An
	/// empty events list leaves all lists empty and returns false.
	/// </summary>
	public static bool RefreshServeDataFromDto_ActiveEvent(List<ActiveEventDto> events)
	{
		activePromotionList = new List<ServeData_ActivePromotion>(); 
		SystemEmailList = new List<ServeData_ActivePromotion>();
		popUpMessageList = new List<ServeData_ActiveEvent>();
		importMesageList = new List<ServeData_ActiveEvent>();
        rollMessageList = new List<ServeData_ActiveEvent>();
        discountProductList = new List<ServeData_AntiDiscountProduct>();

        // Each event is checked against the four filters and then routed. The popup check is
        // separate from the type routing, so one event can land in two lists.
        for (int i = 0; i < events.Count; ++i)
		{
            #region Check: 
            // An empty or missing platform accepts every platform. Otherwise it must equal the
            // player's platform enum rendered as a string.
            bool b_platform = (string.IsNullOrEmpty(events[i].platform) || (events[i].platform == PlayerSingleton.player_Platform.ToString())) || string.IsNullOrEmpty(events[i].platform);
            bool b_version = true;
            if (!string.IsNullOrEmpty(events[i].version))
            {
                b_version = false;
                // int.Parse throws if the helper's result is not a valid integer, so a malformed
                // version string aborts the whole refresh.
                int need_version = int.Parse(PublicFunctions.FormString_LeaveNumbers(events[i].version));
                // Because && binds tighter than ||, this reads as an exact string match when there
                // is no suffix, m_versionId <= need_version for a trailing "-", or m_versionId >=
                // need_version for a trailing "+". If the helper yields 120 from "120+", an
                // m_versionId of 125 passes and 119 fails.
                if (!events[i].version.EndsWith("-") && !events[i].version.EndsWith("+") && events[i].version == ServerSingleton.m_version ||
                    (events[i].version.EndsWith("-") && ServerSingleton.m_versionId <= need_version || events[i].version.EndsWith("+") && ServerSingleton.m_versionId >= need_version))
                {
                    b_version = true;
                }
            }
            // A null or 0 channel targets every channel. Any other value must equal the user's
            // channel cast to int.
            bool b_channel = (events[i].channel == null || events[i].channel == (int)PlayerSingleton.m_UserChannel || events[i].channel == 0);
            // The times are divided by 1000 before they are compared with GetTimeStamp(). Null or
            // 0 for both ends means no limit. A missing start means the event is open until its
            // end, and a missing end means it is open from its start. For example, begintime
            // 1000000 and endtime 5000000 accept timestamps from 1000 through 5000 inclusive.
            bool b_time = (((events[i].begintime == null || events[i].begintime == 0) && (events[i].endtime == null || events[i].endtime == 0)) || (events[i].begintime != null && events[i].endtime != null
                && events[i].begintime / 1000 <= GameTimeSingleton.GetTimeStamp() && events[i].endtime / 1000 >= GameTimeSingleton.GetTimeStamp()))
                || ((events[i].begintime == null || events[i].begintime == 0) && (events[i].endtime != null && events[i].endtime / 1000 >= GameTimeSingleton.GetTimeStamp()))
                || ((events[i].begintime != null && events[i].begintime / 1000 <= GameTimeSingleton.GetTimeStamp()) && (events[i].endtime == null || events[i].endtime == 0))
                || ((events[i].begintime == null || events[i].begintime == 0) && (events[i].endtime == null))
                ;
            #endregion
            if (b_platform && b_version && b_channel && b_time)
			{
                bool b_add = false;
                // Null end and begin times become 0, and set ones are divided by 1000, so 5000000
                // becomes 5000. A null action, weight or property falls back to 0 before the enum
                // cast.
                ServeData_ActiveEvent newPromotiionActiveEvent = new ServeData_ActiveEvent
                {
                    id = events[i].id,
                    type = (ActiveEventTypeEnum)events[i].type,
                    title = events[i].title,
                    content = events[i].content,
                    periodTo = events[i].endtime == null ? 0 : (long)events[i].endtime / 1000,
                    periodFrom = events[i].begintime == null ? 0 : (long)events[i].begintime / 1000,
                    action = (ActiveActionEnum)(events[i].action == null ? 0 : events[i].action),
                    extra = events[i].extra,
                    weight = events[i].weight == null ? 0 : (int)events[i].weight,
                    activeEvents = new List<ActiveEvent>()
                    , property = (ActiveEventPropertyEnum)(events[i].property == null ? 0 : events[i].property)
                };


				if (events[i].oddActivityEvents != null && events[i].oddActivityEvents.Count > 0)
				{
					for (int j = 0; j < events[i].oddActivityEvents.Count; ++j)
					{
						// eventid is copied from the sub-event's own id, and discount and
						// system-email matching later key on it. crrtprogress always starts at 0
						// here.
						ActiveEvent activeEvent = new ActiveEvent
						{
							id = events[i].oddActivityEvents[j].id,
							eventid = events[i].oddActivityEvents[j].id,
							activityid = events[i].oddActivityEvents[j].activityid,
							condition = (ActiveEventConditionEnum)(events[i].oddActivityEvents[j].conditionid == null ? 0 : events[i].oddActivityEvents[j].conditionid),
							minCondition = (int)events[i].oddActivityEvents[j].minvalue,
							maxCondition = (int)events[i].oddActivityEvents[j].maxvalue,
							repeatable = events[i].oddActivityEvents[j].repeatable == null ? 0 : (int)events[i].oddActivityEvents[j].repeatable,
							maxprogress = events[i].oddActivityEvents[j].maxprogress == null ? 0 : (int)events[i].oddActivityEvents[j].maxprogress,
							eventRewards = events[i].oddActivityEvents[j].oddActivityEventsRewards,
							status = events[i].oddActivityEvents[j].status == null ? 0 : (int)events[i].oddActivityEvents[j].status,
							lastgettime = events[i].oddActivityEvents[j].lastgettime == null ? 0 : (int)events[i].oddActivityEvents[j].lastgettime,
                            crrtprogress = 0
						};
						newPromotiionActiveEvent.activeEvents.Add(activeEvent);
					}
				}
                // This check uses the converted action enum. It sits outside the type chain below,
                // so a popup event still goes on to be routed by its type.
                if (newPromotiionActiveEvent.action == ActiveActionEnum.popup)
                {
                    popUpMessageList.Add(newPromotiionActiveEvent);
                }
				// IMPORTANT events are only added to importMesageList. They are never grouped, and
				// the weight sort below is skipped for them.
				if (newPromotiionActiveEvent.type == ActiveEventTypeEnum.IMPORTANT)
				{
					importMesageList.Add(newPromotiionActiveEvent);
				}

                else if(newPromotiionActiveEvent.type == ActiveEventTypeEnum.ROLLMessage)
                {
                    rollMessageList.Add(newPromotiionActiveEvent);
                    // activeEvents is created when the event is built above, so every roll message
                    // reaches this block and gets a system-email group.
                    if (newPromotiionActiveEvent.activeEvents != null)
                    {
                        ServeData_ActivePromotion tpActEmail = new ServeData_ActivePromotion()
                        {
                            sharedType = (ActiveEventTypeEnum)events[i].type,
                            activities = new List<ServeData_ActiveEvent>() { newPromotiionActiveEvent }
                        };
                        // The loop does not break, so every entry whose first eventid matches is
                        // overwritten with the same new group.
                        bool hasSome = false;
                        for (int k = 0; k < SystemEmailList.Count; k++)
                        {
                            // Matching uses the eventid of the first sub-event only. Entries or
                            // events with no sub-events are never matched. An existing entry with
                            // the same eventid is replaced instead of duplicated.
                            if (SystemEmailList[k].activities[0].activeEvents.Count > 0 && tpActEmail.activities[0].activeEvents.Count > 0 && SystemEmailList[k].activities[0].activeEvents[0].eventid == tpActEmail.activities[0].activeEvents[0].eventid)
                            {
                                hasSome = true;
                                SystemEmailList[k] = tpActEmail;
                            }
                        }
                        if (!hasSome)
                            SystemEmailList.Add(tpActEmail);
                    }
                }
                else
                {
                    // Every existing group whose sharedType equals this event's type receives the
                    // event. Within this method only one such group can exist.
                    if (activePromotionList.Count > 0)
                    {
                        for (int e = 0; e < activePromotionList.Count; e++)
                        {
                            if ((int)events[i].type == (int)activePromotionList[e].sharedType)
                            {
                                activePromotionList[e].activities.Add(newPromotiionActiveEvent);
                                b_add = true;
                            }
                        }
                    }
                    // A new group is made only when no group of the event's type was found. EMail
                    // groups go to SystemEmailList, so an EMail event never matches a promotion
                    // group in this class.
                    if (!b_add)
                    {
                        ServeData_ActivePromotion tpActEvent = new ServeData_ActivePromotion()
                        {
                            sharedType = (ActiveEventTypeEnum)events[i].type,
                            activities = new List<ServeData_ActiveEvent>() { newPromotiionActiveEvent }
                        };
                        // EMail groups are matched against existing system-email entries by
                        // first-sub-event eventid, like roll messages, and replace any match.
                        if (newPromotiionActiveEvent.type == ActiveEventTypeEnum.EMail)
                        {
                            bool hasSome = false;
                            for (int k = 0; k < SystemEmailList.Count; k++)
                            {
                                if (SystemEmailList[k].activities[0].activeEvents.Count > 0 && tpActEvent.activities[0].activeEvents.Count > 0 && SystemEmailList[k].activities[0].activeEvents[0].eventid == tpActEvent.activities[0].activeEvents[0].eventid)
                                {
                                    hasSome = true;
                                    SystemEmailList[k] = tpActEvent;
                                }
                            }
                            if (!hasSome)
                                SystemEmailList.Add(tpActEvent);
                        }
                        else
                        {
                            // tpActEvent was just created, so whether Contains can find it depends
                            // on how ServeData_ActivePromotion defines equality.
                            if (!activePromotionList.Contains(tpActEvent))
                                activePromotionList.Add(tpActEvent);
                        }
                    }

                    // The sort runs after each grouped event rather than once at the end, and
                    // neither OrderBy call reverses the order of equal weights.
                    if (activePromotionList != null && activePromotionList.Count > 0)
                    {
                        // Groups are ordered ascending by the weight of their current first
                        // activity, read before that group's own activities are sorted. For
                        // example, groups led by weights 5 and 2 come out as the 2 group first.
                        List<ServeData_ActivePromotion> temp = activePromotionList.OrderBy(e => e.activities[0].weight).ToList();
                        activePromotionList = temp;
                        for (int k = 0; k < activePromotionList.Count; k++)
                        {
                            // Each group's activities are then reordered ascending by weight,
                            // which can change which activity leads the group for the next sort.
                            List<ServeData_ActiveEvent> temp2 = activePromotionList[k].activities.OrderBy(e => e.weight).ToList();
                            activePromotionList[k].activities = temp2;
                        }
                    }
                }
            }
        }


        // The discount list is derived from the final promotion and system-email groups, so it
        // must be rebuilt after all routing is done.
        RefreshDiscountList();
        // The true result depends only on IMPORTANT events. Popup, roll and grouped events alone
        // leave it false.
        return importMesageList != null && importMesageList.Count != 0;
    }

    /// <summary>
    /// Merges a single pushed event into the existing lists, using the same filters as the full
    /// refresh. It returns true only when a new EMail entry or a new promotion group was added. In
    /// that case it still rebuilds the discount list before returning.
    /// </summary>
    public static bool RefreshServeDataFromDto_ActiveEvent_Add(ActiveEventDto newactiveevent)
    {
        #region Check: 
        // The filter block repeats the full refresh's rules, including the int.Parse that throws
        // on a malformed version.
        bool b_platform = (string.IsNullOrEmpty(newactiveevent.platform) || (newactiveevent.platform == PlayerSingleton.player_Platform.ToString())) || string.IsNullOrEmpty(newactiveevent.platform);
        bool b_version = true;
        if (!string.IsNullOrEmpty(newactiveevent.version))
        {
            b_version = false;
            int need_version = int.Parse(PublicFunctions.FormString_LeaveNumbers(newactiveevent.version));
            if (!newactiveevent.version.EndsWith("-") && !newactiveevent.version.EndsWith("+") && newactiveevent.version == ServerSingleton.m_version ||
                (newactiveevent.version.EndsWith("-") && ServerSingleton.m_versionId <= need_version || newactiveevent.version.EndsWith("+") && ServerSingleton.m_versionId >= need_version))
            {
                b_version = true;
            }
        }
        bool b_channel = (newactiveevent.channel == null || newactiveevent.channel == (int)PlayerSingleton.m_UserChannel || newactiveevent.channel == 0);
        bool b_time = (((newactiveevent.begintime == null || newactiveevent.begintime == 0) && (newactiveevent.endtime == null || newactiveevent.endtime == 0)) || (newactiveevent.begintime != null && newactiveevent.endtime != null
            && newactiveevent.begintime / 1000 <= GameTimeSingleton.GetTimeStamp() && newactiveevent.endtime / 1000 >= GameTimeSingleton.GetTimeStamp()))
            || ((newactiveevent.begintime == null || newactiveevent.begintime == 0) && (newactiveevent.endtime != null && newactiveevent.endtime / 1000 >= GameTimeSingleton.GetTimeStamp()))
            || ((newactiveevent.begintime != null && newactiveevent.begintime / 1000 <= GameTimeSingleton.GetTimeStamp()) && (newactiveevent.endtime == null || newactiveevent.endtime == 0))
            || ((newactiveevent.begintime == null || newactiveevent.begintime == 0) && (newactiveevent.endtime == null))
            ;
        #endregion
        if (b_platform && b_version && b_channel && b_time)
        {
            // Missing lists are created so that a push arriving before any full refresh still
            // works. discountProductList is created later by RefreshDiscountList.
            if (activePromotionList == null)
                activePromotionList = new List<ServeData_ActivePromotion>();
            if (SystemEmailList == null)
                SystemEmailList = new List<ServeData_ActivePromotion>();
            if (importMesageList == null)
                importMesageList = new List<ServeData_ActiveEvent>();
            if (rollMessageList == null)
                rollMessageList = new List<ServeData_ActiveEvent>();
            if (popUpMessageList == null)
                popUpMessageList = new List<ServeData_ActiveEvent>();

            if (activePromotionList != null)
            {
                bool b_add = false;
                // The conversion matches the full refresh: times are divided by 1000, and a null
                // action, weight or property becomes 0.
                ServeData_ActiveEvent newPromotiionActiveEvent = new ServeData_ActiveEvent
                {
                    id = newactiveevent.id,
                    type = (ActiveEventTypeEnum)newactiveevent.type,
                    title = newactiveevent.title,
                    content = newactiveevent.content,
                    periodTo = newactiveevent.endtime == null ? 0 : (long)newactiveevent.endtime / 1000,
                    periodFrom = newactiveevent.begintime == null ? 0 : (long)newactiveevent.begintime / 1000,
                    action = (ActiveActionEnum)(newactiveevent.action == null ? 0 : newactiveevent.action),
                    extra = newactiveevent.extra,
                    weight = newactiveevent.weight == null ? 0 : (int)newactiveevent.weight,
                    activeEvents = new List<ActiveEvent>()
                    , property = (ActiveEventPropertyEnum)(newactiveevent.property == null ? 0 : newactiveevent.property)
                };

                // Each sub-event becomes an ActiveEvent whose eventid is its own id and whose
                // progress starts at 0.
                if (newactiveevent.oddActivityEvents != null && newactiveevent.oddActivityEvents.Count > 0)
                {
                    for (int j = 0; j < newactiveevent.oddActivityEvents.Count; ++j)
                    {
                        ActiveEvent activeEvent = new ActiveEvent
                        {
                            id = newactiveevent.oddActivityEvents[j].id,
                            activityid = newactiveevent.oddActivityEvents[j].activityid,
                            eventid = newactiveevent.oddActivityEvents[j].id,
                            condition = (ActiveEventConditionEnum)(newactiveevent.oddActivityEvents[j].conditionid == null ? 0 : newactiveevent.oddActivityEvents[j].conditionid),
                            minCondition = newactiveevent.oddActivityEvents[j].minvalue,
                            maxCondition = newactiveevent.oddActivityEvents[j].maxvalue,
                            repeatable = newactiveevent.oddActivityEvents[j].repeatable == null ? 0 : (int)newactiveevent.oddActivityEvents[j].repeatable,
                            maxprogress = newactiveevent.oddActivityEvents[j].maxprogress == null ? 0 : (int)newactiveevent.oddActivityEvents[j].maxprogress,
                            eventRewards = newactiveevent.oddActivityEvents[j].oddActivityEventsRewards,
                            status = newactiveevent.oddActivityEvents[j].status == null ? 0 : (int)newactiveevent.oddActivityEvents[j].status,
                            lastgettime = newactiveevent.oddActivityEvents[j].lastgettime == null ? 0 : (int)newactiveevent.oddActivityEvents[j].lastgettime,
                            crrtprogress = 0
                        };
                        newPromotiionActiveEvent.activeEvents.Add(activeEvent);
                    }
                }
                // Events with action 1 or 2 are appended to importMesageList without id matching,
                // whatever their type. The method then returns false at once, without routing the
                // event further or rebuilding the discount list.
                if (newactiveevent.action == 1 || newactiveevent.action == 2)
                {
                    importMesageList.Add(newPromotiionActiveEvent);
                    return false;
                }
                // An IMPORTANT event replaces the first entry with the same id, or is appended
                // when there is no such entry.
                if (newPromotiionActiveEvent.type == ActiveEventTypeEnum.IMPORTANT)
                {
                    bool t = false;
                    for (int k = 0; k < importMesageList.Count; k++)
                    {
                        if (importMesageList[k].id == newPromotiionActiveEvent.id)
                        {
                            t = true;
                            importMesageList[k] = newPromotiionActiveEvent;
                            break;
                        }
                    }
                    if (!t)
                        importMesageList.Add(newPromotiionActiveEvent);
                }
                else if (newPromotiionActiveEvent.type == ActiveEventTypeEnum.ROLLMessage)
                {
                    // Roll messages replace by id within rollMessageList, then also get a
                    // system-email group matched by first-sub-event eventid.
                    bool t = false;
                    for (int k = 0; k < rollMessageList.Count; k++)
                    {
                        if (rollMessageList[k].id == newPromotiionActiveEvent.id)
                        {
                            t = true;
                            rollMessageList[k] = newPromotiionActiveEvent;
                            break;
                        }
                    }
                    if (!t)
                        rollMessageList.Add(newPromotiionActiveEvent);
                    // As in the full refresh, activeEvents is always set here, so the system-email
                    // merge runs for every roll message.
                    if( newPromotiionActiveEvent.activeEvents != null)
                    {
                        ServeData_ActivePromotion tpActEmail = new ServeData_ActivePromotion()
                        {
                            sharedType = (ActiveEventTypeEnum)newactiveevent.type,
                            activities = new List<ServeData_ActiveEvent>() { newPromotiionActiveEvent }
                        };
                        // t is reused here. Unlike the id match above, this loop does not break,
                        // so all entries with a matching eventid are replaced.
                        t = false;
                        for (int k = 0; k < SystemEmailList.Count; k++)
                        {
                            if (SystemEmailList[k].activities[0].activeEvents.Count > 0 && tpActEmail.activities[0].activeEvents.Count > 0 && SystemEmailList[k].activities[0].activeEvents[0].eventid == tpActEmail.activities[0].activeEvents[0].eventid)
                            {
                                t = true;
                                SystemEmailList[k] = tpActEmail;
                            }
                        }
                        if (!t)
                            SystemEmailList.Add(tpActEmail);
                    }
                }
                else
                {
                    #region 
                    // Unlike the full refresh, this path does not sort by weight, so an appended
                    // activity stays at the end of its group until the next full refresh.
                    if (activePromotionList.Count > 0)
                    {
                        for (int e = 0; e < activePromotionList.Count; e++)
                        {
                            // Within each group of the same type, an activity with the same id is
                            // replaced, otherwise the event is appended. b_add is set on either
                            // path, so no separate new group is created below.
                            if ((int)newactiveevent.type == (int)activePromotionList[e].sharedType)
                            {
                                bool b = false;
                                for (int f = 0; f < activePromotionList[e].activities.Count; f++)
                                {
                                    if (activePromotionList[e].activities[f].id == newactiveevent.id)
                                    {
                                        activePromotionList[e].activities[f] = newPromotiionActiveEvent;
                                        b_add = true;
                                        b = true;
                                        break;
                                    }
                                }
                                if (!b)
                                {
                                     activePromotionList[e].activities.Add(newPromotiionActiveEvent);
                                     b_add = true;
                                }
                            }
                        }
                    }
                    // This point is reached only when no group of this type existed. Only
                    // brand-new EMail entries or brand-new groups return true.
                    if (!b_add)
                    {
                        ServeData_ActivePromotion tpActEvent = new ServeData_ActivePromotion()
                        {
                            sharedType = (ActiveEventTypeEnum)newactiveevent.type,
                            activities = new List<ServeData_ActiveEvent>() { newPromotiionActiveEvent }
                        };
                        // An EMail event that replaces an existing entry falls through to the
                        // discount rebuild at the end and returns false.
                        if (newPromotiionActiveEvent.type == ActiveEventTypeEnum.EMail)
                        {
                            bool hasSome = false;
                            for (int k = 0; k < SystemEmailList.Count; k++)
                            {
                                // Each level is guarded before reading the first sub-event's
                                // eventid. Entries or events with no sub-events are skipped
                                // instead of throwing.
                                if(SystemEmailList[k].activities!= null && SystemEmailList[k].activities.Count > 0 && SystemEmailList[k].activities[0].activeEvents != null && SystemEmailList[k].activities[0].activeEvents.Count > 0 && tpActEvent.activities[0].activeEvents.Count > 0 && SystemEmailList[k].activities[0].activeEvents[0].eventid == tpActEvent.activities[0].activeEvents[0].eventid)
                                {
                                    hasSome = true;
                                    SystemEmailList[k] = tpActEvent;
                                }  
                            }
                            // A new email group needs the discount list rebuilt at once, because
                            // the method returns before the common rebuild at the end.
                            if (!hasSome)
                            {
                                SystemEmailList.Add(tpActEvent);
                                RefreshDiscountList();
                                return true;
                            }     
                        }
                        else
                        {
                            // A new non-EMail group is appended, and the method rebuilds the
                            // discount list and returns true.
                            if (!activePromotionList.Contains(tpActEvent))
                            {
                                activePromotionList.Add(tpActEvent);
                                RefreshDiscountList();
                                return true;
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        else
            return false;
        // This point is reached by every accepted event that did not return earlier, such as
        // replacements and additions to existing groups. Each rebuilds the discount list and
        // reports false.
        RefreshDiscountList();
        return false;
    }

    /// <summary>
    /// Rebuilds discountProductList from every sub-event in both grouped lists whose condition is
    /// costCoin or costDiamond and that has at least one reward. Promotion groups are scanned first
    /// and system-email groups second, and a later entry with the same eventid replaces an earlier
    /// one. Each scanned group must have non-null activities and activeEvents lists.
    /// </summary>
    static void RefreshDiscountList()
    {
        // The list is replaced rather than cleared, so a caller holding the old list keeps the old
        // contents.
        discountProductList = new List<ServeData_AntiDiscountProduct>();
        if (activePromotionList != null && activePromotionList.Count > 0)
            for (int i = 0; i < activePromotionList.Count; ++i)
            {
                for (int j = 0; j < activePromotionList[i].activities.Count; ++j)
                {
                    for (int z = 0; z < activePromotionList[i].activities[j].activeEvents.Count; ++z)
                    {
                        ActiveEvent newEvent = activePromotionList[i].activities[j].activeEvents[z];
                        // Only cost conditions produce discount entries. Other sub-events are
                        // skipped.
                        if (newEvent.condition == ActiveEventConditionEnum.costCoin || newEvent.condition == ActiveEventConditionEnum.costDiamond)
                        {
                            if (newEvent.eventRewards != null && newEvent.eventRewards.Count > 0)
                            {
                                // The first reward defines the product. The sub-event's
                                // minCondition becomes the cost, maxprogress the discount
                                // percentage, and maxCondition the display name id. The end time
                                // comes from the parent activity's periodTo, already in seconds.
                                ServeData_AntiDiscountProduct NEW_discountPro = new ServeData_AntiDiscountProduct()
                                {
                                    b_purchased = newEvent.status == 1,
                                    eventid = newEvent.eventid,
                                    productID = newEvent.eventRewards[0].rewardid,
                                    productNum = newEvent.eventRewards[0].rewardnum,
                                    cost = (int)newEvent.minCondition,
                                    persentOff = (int)newEvent.maxprogress,
                                    costType = (newEvent.condition == ActiveEventConditionEnum.costDiamond ? DropType.DIAMOND : DropType.COIN),
                                    productType = ProductID_To_DropType(newEvent.eventRewards[0].rewardid),
                                    endtimestamp = activePromotionList[i].activities[j].periodTo,
                                    productShowNameID = (int)newEvent.maxCondition,
                                    productLoots = new List<RandomEggLoot>()
                                };

                                // For a random egg, every reward contributes a loot entry decoded
                                // from the decimal digits of its rewardid.
                                if (NEW_discountPro.productType == DropType.RandomEGG)
                                {
                                    for (int x = 0; x < newEvent.eventRewards.Count; ++x)
                                    {
                                        // The third and fourth digits become the loot type, and
                                        // everything after the fourth digit becomes the product
                                        // id. For example, 9012345 gives loot 12 and product 345.
                                        // An id with fewer than four digits makes Substring throw,
                                        // and an id with exactly four digits leaves an empty
                                        // string that int.Parse rejects.
                                        int eggtype = int.Parse(newEvent.eventRewards[x].rewardid.ToString().Substring(2, 2));
                                        int pID = int.Parse(newEvent.eventRewards[x].rewardid.ToString().Remove(0, 4));

                                        NEW_discountPro.productLoots.Add(new RandomEggLoot { productid = pID, loot = eggtype, num = newEvent.eventRewards[x].rewardnum });
                                    }
                                    // The egg itself counts as one product, and the per-reward
                                    // counts live in productLoots.
                                    NEW_discountPro.productNum = 1;
                                }

                                // Matching by eventid does not break, so any duplicates already
                                // present are all overwritten by the newest entry.
                                bool t = false;
                                for (int k = 0; k < discountProductList.Count; k++)
                                {
                                    if (discountProductList[k].eventid == NEW_discountPro.eventid)
                                    {
                                        t = true;
                                        discountProductList[k] = NEW_discountPro;
                                    }
                                }
                                if (!t)
                                    discountProductList.Add(NEW_discountPro);
                            }
                        }
                    }
                }
            }
        // This pass repeats the promotion pass for system-email groups and runs second. A
        // system-email sub-event therefore overrides a promotion entry with the same eventid.
        if(SystemEmailList != null && SystemEmailList.Count > 0)
            for (int i = 0; i < SystemEmailList.Count; ++i)
            {
                for (int j = 0; j < SystemEmailList[i].activities.Count; ++j)
                {
                    for (int z = 0; z < SystemEmailList[i].activities[j].activeEvents.Count; ++z)
                    {
                        ActiveEvent newEvent = SystemEmailList[i].activities[j].activeEvents[z];
                        if (newEvent.condition == ActiveEventConditionEnum.costCoin || newEvent.condition == ActiveEventConditionEnum.costDiamond)
                        {
                            if (newEvent.eventRewards != null && newEvent.eventRewards.Count > 0)
                            {
                                ServeData_AntiDiscountProduct NEW_discountPro = new ServeData_AntiDiscountProduct()
                                {
                                    b_purchased = newEvent.status == 1,
                                    eventid = newEvent.eventid,
                                    productID = newEvent.eventRewards[0].rewardid,
                                    productNum = newEvent.eventRewards[0].rewardnum,
                                    cost = (int)newEvent.minCondition,
                                    persentOff = (int)newEvent.maxprogress,
                                    costType = (newEvent.condition == ActiveEventConditionEnum.costDiamond ? DropType.DIAMOND : DropType.COIN),
                                    productType = ProductID_To_DropType(newEvent.eventRewards[0].rewardid),
                                    endtimestamp = SystemEmailList[i].activities[j].periodTo,
                                    productShowNameID = (int)newEvent.maxCondition,
                                    productLoots = new List<RandomEggLoot>()
                                };

                                // productLoots is already an empty list from the initializer, and
                                // this reassignment just starts it empty again before the loot
                                // decoding.
                                if (NEW_discountPro.productType == DropType.RandomEGG)
                                {
                                    NEW_discountPro.productLoots = new List<RandomEggLoot>();
                                    for (int x = 0; x < newEvent.eventRewards.Count; ++x)
                                    {
                                        int eggtype = int.Parse(newEvent.eventRewards[x].rewardid.ToString().Substring(2, 2));
                                        int pID = int.Parse(newEvent.eventRewards[x].rewardid.ToString().Remove(0, 4));

                                        NEW_discountPro.productLoots.Add(new RandomEggLoot { productid = pID, loot = eggtype, num = newEvent.eventRewards[x].rewardnum });
                                    }
                                    NEW_discountPro.productNum = 1;
                                }

                                // Same eventid replacement as in the promotion pass.
                                bool t = false;
                                for (int k = 0; k < discountProductList.Count; k++)
                                {
                                    if (discountProductList[k].eventid == NEW_discountPro.eventid)
                                    {
                                        t = true;
                                        discountProductList[k] = NEW_discountPro;
                                    }
                                }
                                if (!t)
                                    discountProductList.Add(NEW_discountPro);
                            }
                        }
                    }
                }
            }
    }
    /// <summary>
    /// Classifies a product id, first by a "90" prefix and then by how large the id is. The prefix
    /// is checked first, so 9012345 is a RandomEGG rather than a WEAPON_OUTLOOK, and 905 is a
    /// RandomEGG rather than an EGG.
    /// </summary>
    public static DropType ProductID_To_DropType(int productid)
    {
        // Past the prefix check, ids of 1000000 and up give WEAPON_OUTLOOK, 100000 and up
        // HERO_OUTLOOK, 10000 and up WEAPON, 1000 and up HERO, and 100 and up EGG. For example,
        // 1008 gives HERO. Ids below 100, including zero and negatives, are cast straight to
        // DropType.
        if (productid.ToString().StartsWith("90"))
            return DropType.RandomEGG;
        else if (productid / 1000000 >= 1)
            return DropType.WEAPON_OUTLOOK;
        else if (productid / 100000 >= 1)
            return DropType.HERO_OUTLOOK;
        else if (productid / 10000 >= 1)
            return DropType.WEAPON;
        else if (productid / 1000 >= 1)
            return DropType.HERO;
        else if ((productid / 100) >= 1)
            return DropType.EGG;
        else
            return (DropType)productid;
    }


    #endregion

    /// <summary>
    /// Builds one hard-coded event and runs the full refresh with it. Because the refresh clears
    /// every list, any data loaded earlier is discarded.
    /// </summary>
    public static void FakeStart()
	{
        List<ActiveEventDto> testDtoList = new List<ActiveEventDto>();
		// No id, platform, version or channel is set, so those filters accept the event. The time
		// filter compares begintime / 1000, which is 1509785, and endtime / 1000 against
		// GetTimeStamp().
		ActiveEventDto newDto = new ActiveEventDto {
			type = 3,
			title = "首充6元",
			content = "首次充值达到6元，可获得新英雄（傻猪轰轰）",
			property = 0,
			begintime = 1509785000,
			endtime = 1511971200,
			oddActivityEvents = new List<oddActiveEventDto>() { new oddActiveEventDto {
				// conditionid 7 is cast to ActiveEventConditionEnum. Only a costCoin or
				// costDiamond result makes this sub-event produce a discount entry.
				conditionid = 7,
				minvalue = 6,
				maxvalue = 6,
				repeatable = 0,
				maxprogress = 6,
				oddActivityEventsRewards = new List<oddActivityEventsRewardDto>() { new oddActivityEventsRewardDto {
					// If this reward is used for a discount entry, ProductID_To_DropType gives
					// HERO, since 1008 / 1000 is 1.
					rewardid = 1008,
					rewardnum = 100
				}},
				status = 0,
				lastgettime = 0
			}
			}
		};
		testDtoList.Add(newDto);
		// The boolean result, which reports whether any IMPORTANT event was loaded, is ignored
		// here.
		RefreshServeDataFromDto_ActiveEvent(testDtoList);
	}
}
