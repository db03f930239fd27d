/*
 * Static helpers shared across the game: timer text from second counts, regex checks behind the
 * user-name and password validators, a length-first string comparison, and thin Newtonsoft JSON
 * wrappers. CheckPassword and CheckUun return "0" when input passes and otherwise a localized
 * message from StrUtil; CheckUun also consults SentiWordsSingleton.
 */
using System;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class PublicFunctions
{
    public PublicFunctions()
    {
    }

    public static string Convert_Second_To_String(int seconds, bool usehour = true, bool useColon = true)
    {
        // Leading zero units are dropped but inner ones kept, and nothing is padded: 3725 gives
        // "1:2:5" (or "1小时2分5秒" without colons), 3600 gives "1:0:0", and 0 or a negative count
        // gives an empty string.
        TimeSpan ts = new TimeSpan(0, 0, seconds);
        return (ts.Days > 0 ? ts.Days.ToString() + (useColon ? ":" : "天") : string.Empty)
               + ((ts.Days > 0 || ts.Hours > 0) ? ts.Hours.ToString() + (useColon ? ":" : "小时") : string.Empty)
               + ((ts.Days > 0 || ts.Hours > 0 || ts.Minutes > 0) ? ts.Minutes.ToString() + (useColon ? ":" : "分") : string.Empty)
               +
               ((ts.Days > 0 || ts.Hours > 0 || ts.Minutes > 0 || ts.Seconds > 0) ? ts.Seconds.ToString() + (useColon ? string.Empty : "秒") : string.Empty);
    }

    public static string Convert_Second_To_Hour(int seconds)
    {
        // Whole hours by integer division, so 7199 yields "1".
        string str = (seconds/3600).ToString();
        return str;
    }

    public static string Convert_Second_To_Minute(int seconds, bool fullformat = true)
    {
        string str;
        // Minutes within the current hour: 3725 % 3600 = 125, 125 / 60 = 2, padded to "02" when
        // fullformat is set.
        str = ((seconds%3600/60)).ToString();
        if (fullformat && seconds%3600/60 < 10)
        {
            str = "0" + str;
        }
        return str;
    }

    public static int Convert_Second_To_MinuteInt(int seconds)
    {
        return (seconds%3600/60);
    }

    public static string Convert_Time_To_FomartTime(long time)
    {
        // The last two decimal digits become the seconds part and the rest the leading part: 1205
        // gives "12:05".
        long second = time%100;
        return time/100 + ":" + (second < 10 ? "0" : string.Empty) + second;
    }

    public static string[] SplitString(string s, string split)
    {
        // Only the first character of split is used as the separator.
        string[] source = s.Split(split[0]);
        return source;
    }

    public static bool IsDigitOrLetter(string str, int minlong, int maxlong)
    {
        // The * quantifier matches an empty string, so only minlong can reject it; IsDigit below
        // also returns true for "".
        string patt = @"^[a-zA-Z0-9]*$";
        if (((str.Length >= minlong) && (str.Length <= maxlong)) && Regex.IsMatch(str, patt))
        {
            return true;
        }
        return false;
    }

    public static bool IsDigit(string str)
    {
        string patt = @"^[0-9]*$";
        if (Regex.IsMatch(str, patt))
        {
            return true;
        }
        return false;
    }

    public static bool IsDigitOrLetterOrWorld(string str, int minlong, int maxlong)
    {
        string patt = @"^[a-zA-Z0-9_\u4e00-\u9fa5]+$";
        if (((str.Length >= minlong) && (str.Length <= maxlong)) && Regex.IsMatch(str, patt))
        {
            return true;
        }
        return false;
    }

    public static string CheckPassword(string psw)
    {
        // Each later failing check overwrites str, so the last failing rule's message is returned;
        // a password with a space reports the format message.
        string str = "0";
        if (string.IsNullOrEmpty(psw))
        {
            return StrUtil.GetText(FileType.Common, "密码不能为空");
        }
        if (psw.Contains(" "))
        {
            str = StrUtil.GetText(FileType.Common, "密码不要有空格");
        }
        if (!IsDigitOrLetter(psw, 6, 12))
        {
            str = StrUtil.GetText(FileType.Common, "密码格式不正确");
        }
        return str;
    }

    public static string CheckUun(string uun, bool checkFormal = true)
    {
        string str = "0";
        if (string.IsNullOrEmpty(uun))
        {
            return StrUtil.GetText(FileType.Common, "用户名不能为空");
        }
        if (uun.Contains(" "))
        {
            str = StrUtil.GetText(FileType.Common, "用户名不要有空格");
        }
        if (!IsDigitOrLetterOrWorld(uun, 3, 8) && checkFormal)
        {
            str = StrUtil.GetText(FileType.Common, "用户名格式不正确");
        }
        // Runs last, so a sensitive word's message wins; checkFormal false skips only the 3 to 8
        // character check.
        if (!SentiWordsSingleton.b_CheckSentiWord(uun))
        {
            str = StrUtil.GetText(FileType.Common, "请不要使用敏感词");
        }
        return str;
    }

    public static int Compare(string a, string b)
    {
        // Orders by length, then by character code, matching numeric order for digit strings
        // without leading zeros: "100" > "99".
        if (a.Length > b.Length)
        {
            return 1;
        }
        if (a.Length < b.Length)
        {
            return -1;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] > b[i])
            {
                return 1;
            }
            if (a[i] < b[i])
            {
                return -1;
            }
        }
        return 0;
    }

    public static string FormString_LeaveNumbers(string key)
    {
        // Strips every non-digit: "a1b2c" becomes "12".
        return Regex.Replace(key, @"[^\d]*", string.Empty);
    }

    public static T DeserializeObject<T>(object obj)
    {
        // Round-trips through JSON text to convert any serializable object into T by member names.
        string str = SerializeObject(obj);
        return JsonConvert.DeserializeObject<T>(str);
    }

    public static T DeserializeObject<T>(string str)
    {
        return JsonConvert.DeserializeObject<T>(str);
    }

    public static string SerializeObject(object pobject)
    {
        return JsonConvert.SerializeObject(pobject);
    }
}
