using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's clock. It follows the server: every timestamped reply moves the offset between the
/// device clock and the server clock (RefreshLocalTime), and now() is the device time plus that
/// offset, in the device's time zone. With GamePlaySingleton.enableCheatTime the date is the cheat
/// date from List_Top and the time of day is the clock's. Days are numbered by DateOfYear, the day
/// of the year (1 to 366).
/// </summary>
public class GameTimeSingleton
{
	/// <summary>
	/// Server clock minus device clock, in milliseconds.
	/// </summary>
	private static long serverOffsetMilliseconds;

	public static DateTime cheatNow;
	public static DateTime cheatToday;

	public static DateTime requestFriendMessageTime;

	#region arena hours
	/// <summary>
	/// Hour of the day at which every arena opens.
	/// </summary>
	public static int sharedStartTime = 19;
	public static int fakeTime_CloseTime_1v1 = 21;
	public static int fakeTime_CloseTime_1v2 = 21;
	public static int fakeTime_CloseTime_2v2 = 21;
	public static int fakeTime_CloseTime_Boss = 21;
	/// <summary>
	/// Set by a "T2v2" system message: 2v2 is open from the start of the day until this hour.
	/// </summary>
	public static bool b_ForceOpen_2v2;
	public static string Force2v2_CloseTime;

	public static DateTime Arena1v1_startTime;
	public static DateTime Arena1v1_endTime;
	public static DateTime Arena1v2_startTime;
	public static DateTime Arena1v2_endTime;
	public static DateTime Arena2v2_startTime;
	public static DateTime Arena2v2_endTime;
	public static DateTime ArenaBoss_startTime;
	public static DateTime ArenaBoss_endTime;
	#endregion

	public static int PromotionOver_NewYear;

	/// <summary>
	/// Daily counters: T is the day (today().ToString()) the count N belongs to.
	/// </summary>
	public static GameTimeCount gametime_watchAD = LoadGameTime("gametime_watchAD");
	public static GameTimeCount gametime_purchaseTigerMachine = LoadGameTime("gametime_purchaseTigerMachine");

	static GameTimeSingleton()
	{
		RefreshArenaTime();
	}

	public static DateTime now()
	{
		if (GamePlaySingleton.enableCheatTime)
			return cheatNow.Date + DateTime.Now.TimeOfDay;
		return DateTime.Now.AddMilliseconds(serverOffsetMilliseconds);
	}

	public static DateTime today()
	{
		if (GamePlaySingleton.enableCheatTime)
			return cheatToday.Date;
		return now().Date;
	}

	public static DateTime yesterday()
	{
		return today().AddDays(-1);
	}

	public static int DateOfYear(DateTime date)
	{
		return date.DayOfYear;
	}

	/// <summary>
	/// Days from day `from` to day `to` (both DateOfYear numbers, `to` in the current year). A
	/// `from` after `to` lies in the year before. A `from` of 0 is no day (a sign-in claim never
	/// signed): -1, which the sign-in screens read as "not started".
	/// </summary>
	public static int DeltaDayBetweenDateOfYear(int from, int to)
	{
		if (from == 0)
			return -1;
		if (from <= to)
			return to - from;
		int daysLastYear = DateTime.IsLeapYear(today().Year - 1) ? 366 : 365;
		return daysLastYear - from + to;
	}

	/// <summary>
	/// ISO week number (weeks start on Monday).
	/// </summary>
	public static int weekOfYear(DateTime date)
	{
		return ISOWeek.GetWeekOfYear(date);
	}

	/// <summary>
	/// Unix seconds of now().
	/// </summary>
	public static int GetTimeStamp()
	{
		return (int)new DateTimeOffset(now()).ToUnixTimeSeconds();
	}

	/// <summary>
	/// Unix seconds of the server clock.
	/// </summary>
	public static int serveTimeStamp
	{
		get { return (int)((DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + serverOffsetMilliseconds) / 1000); }
	}

	/// <summary>
	/// Takes the server's time from a reply, in Unix milliseconds.
	/// </summary>
	public static void RefreshLocalTime(long timestamp)
	{
		serverOffsetMilliseconds = timestamp - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// Local time of Unix seconds.
	/// </summary>
	public static DateTime GetTheDatetime(long timestamp)
	{
		return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime;
	}

	/// <summary>
	/// Local time of Unix milliseconds.
	/// </summary>
	public static DateTime GetTheDatetime2(long timestamp)
	{
		return DateTimeOffset.FromUnixTimeMilliseconds(timestamp).LocalDateTime;
	}

	/// <summary>
	/// Rebuilds today's arena opening times from the hours above.
	/// </summary>
	public static void RefreshArenaTime()
	{
		DateTime day = today();
		Arena1v1_startTime = day.AddHours(sharedStartTime);
		Arena1v1_endTime = day.AddHours(fakeTime_CloseTime_1v1);
		Arena1v2_startTime = day.AddHours(sharedStartTime);
		Arena1v2_endTime = day.AddHours(fakeTime_CloseTime_1v2);
		ArenaBoss_startTime = day.AddHours(sharedStartTime);
		ArenaBoss_endTime = day.AddHours(fakeTime_CloseTime_Boss);
		if (b_ForceOpen_2v2)
		{
			Arena2v2_startTime = day;
			Arena2v2_endTime = day.AddHours(int.Parse(Force2v2_CloseTime));
		}
		else
		{
			Arena2v2_startTime = day.AddHours(sharedStartTime);
			Arena2v2_endTime = day.AddHours(fakeTime_CloseTime_2v2);
		}
	}

	/// <summary>
	/// The diamond promotion runs by the day: one deal from the start of today to the start of
	/// tomorrow.
	/// </summary>
	public static DateTime DiamondPromotion_StartTime
	{
		get { return today(); }
	}

	public static DateTime DiamondPromotion_EndTime
	{
		get { return today().AddDays(1); }
	}

	/// <summary>
	/// Seconds until the promotion starts (not above 0 once it has started).
	/// </summary>
	public static int DiamondPromotion_startDeltaSecond
	{
		get { return (int)(DiamondPromotion_StartTime - now()).TotalSeconds; }
	}

	/// <summary>
	/// Seconds until the promotion ends.
	/// </summary>
	public static int DiamondPromotion_endDeltaSecond
	{
		get { return (int)(DiamondPromotion_EndTime - now()).TotalSeconds; }
	}

	/// <summary>
	/// A new player's clock data: the daily counters start empty.
	/// </summary>
	public static void Initial()
	{
		gametime_watchAD = new GameTimeCount();
		gametime_purchaseTigerMachine = new GameTimeCount();
		SetGameTime_WatchAD();
		SetGameTime_purchaseTigerMachine();
		RefreshArenaTime();
	}

	public static void SetGameTime_WatchAD()
	{
		PlayerPrefs.SetString("gametime_watchAD", JsonUtility.ToJson(gametime_watchAD));
	}

	public static void SetGameTime_purchaseTigerMachine()
	{
		PlayerPrefs.SetString("gametime_purchaseTigerMachine", JsonUtility.ToJson(gametime_purchaseTigerMachine));
	}

	static GameTimeCount LoadGameTime(string key)
	{
		string data = PlayerPrefs.GetString(key, string.Empty);
		return string.IsNullOrEmpty(data) ? new GameTimeCount() : JsonUtility.FromJson<GameTimeCount>(data);
	}

	[Serializable]
	public class GameTimeCount
	{
		public string T;
		public int N;
	}
}
