/*
 * Tests the name and password checks, the time formatting and the sensitive-word filter, with each
 * check returning "0" on success or a message naming the rule broken. Two tests fill the static
 * SentiWordsSingleton.SentiWords list and set it back to null at the end, so that state carries
 * between tests; the Engine collection keeps them from running in parallel with each other.
 */
using Xunit;

// The name and password rules, time formatting and the sensitive-word filter that the login and chat screens use.
[Collection("Engine")]
public class PublicFunctionsTests
{
	[Fact]
	public void CheckUun_AcceptsAValidNameAndReportsTheLastRuleBroken()
	{
		// The empty entry shows the name check must pass over blank words instead of matching
		// every name.
		SentiWordsSingleton.SentiWords = new string[] { "bad", "" };
		Assert.Equal("0", PublicFunctions.CheckUun("abc123"));
		Assert.Equal("0", PublicFunctions.CheckUun("玩家_01"));
		Assert.Equal("用户名不能为空", PublicFunctions.CheckUun(""));
		Assert.Equal("用户名格式不正确", PublicFunctions.CheckUun("ab 1"));
		Assert.Equal("用户名格式不正确", PublicFunctions.CheckUun("ab"));
		// With the second argument false, "ab" returns "0" instead of the format message returned
		// just above, so that argument turns the format rule off.
		Assert.Equal("0", PublicFunctions.CheckUun("ab", false));
		Assert.Equal("请不要使用敏感词", PublicFunctions.CheckUun("xbadx"));
		SentiWordsSingleton.SentiWords = null;
	}

	[Fact]
	public void CheckPassword_NeedsSixToTwelveLettersOrDigits()
	{
		Assert.Equal("0", PublicFunctions.CheckPassword("abc123"));
		Assert.Equal("密码不能为空", PublicFunctions.CheckPassword(null));
		Assert.Equal("密码格式不正确", PublicFunctions.CheckPassword("abc12"));
		Assert.Equal("密码格式不正确", PublicFunctions.CheckPassword("abc 123"));
		Assert.Equal("密码格式不正确", PublicFunctions.CheckPassword("abcdefghijklm"));
	}

	[Fact]
	public void TimeFormatting_DropsLeadingZeroUnits()
	{
		// 3725 s is 1 h, 2 min and 5 s, and the units are shown unpadded.
		Assert.Equal("1:2:5", PublicFunctions.Convert_Second_To_String(3725));
		Assert.Equal("1小时0分0秒", PublicFunctions.Convert_Second_To_String(3600, true, false));
		Assert.Equal("", PublicFunctions.Convert_Second_To_String(0));
		// 3725 s gives 62 whole minutes; the expected "02" means the minute within the hour,
		// padded to two digits.
		Assert.Equal("02", PublicFunctions.Convert_Second_To_Minute(3725));
		// A plain string comparison would rank "99" above "100", so -1 shows the values are
		// compared as numbers.
		Assert.Equal(-1, PublicFunctions.Compare("99", "100"));
		Assert.Equal(1, PublicFunctions.Compare("101", "100"));
	}

	[Fact]
	public void SentiWords_AreMaskedAndEmptyEntriesSkipped()
	{
		SentiWordsSingleton.SentiWords = new string[] { "", "bad" };
		Assert.Equal("a（..咕咕咕..）b", SentiWordsSingleton.s_CheckSentiWord("abadb"));
		Assert.True(SentiWordsSingleton.b_CheckSentiWord("good"));
		SentiWordsSingleton.SentiWords = null;
		// With no word list set, the text comes back unchanged.
		Assert.Equal("abadb", SentiWordsSingleton.s_CheckSentiWord("abadb"));
	}
}
