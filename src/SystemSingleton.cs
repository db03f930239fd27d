using System;
using UnityEngine;

/// <summary>
/// The device settings (language and font, theme, quality, frame rate, volume, region) kept in
/// PlayerPrefs by their Set*/Get* pairs, the server's switches for world chat, forum and the
/// weekly opening days of each mode, and the cup arithmetic.
/// </summary>
public class SystemSingleton
{
	public static SystemLanguage m_Language = (SystemLanguage)PlayerPrefs.GetInt("m_Language", (int)SystemLanguage.ChineseSimplified);
	public static FontSwitcher m_FontSwitcher = new FontSwitcher();
	public static Font m_Font;
	public static GameTheme m_GameTheme;
	public static int m_Quality;
	/// <summary>
	/// Target frame rate: 30, 60, or -1 for as fast as possible.
	/// </summary>
	public static int m_FrameQuality = PlayerPrefs.GetInt("m_FrameQuality", -1);
	public static float m_Voice = PlayerPrefs.GetFloat("m_Voice", 1f);
	public static bool b_SelfHost;
	public static CloudRegionCode m_Region = CloudRegionCode.asia;

	public static bool b_Cheating;
	public static bool b_enableWorldChat;
	public static bool b_enableForum;

	/// <summary>
	/// Opening days of each mode, from the server's config: 0 closed, 8 every day, else up to two
	/// weekday digits (Sunday 0), see PlayerGuideSingleton.CheckGameplayUnlocked.
	/// </summary>
	public static int bossOpen = 8;
	public static int careerOpen = 8;
	public static int lordOpen = 8;
	public static int flagOpen = 8;
	public static int riverOpen = 8;

	/// <summary>
	/// Applies the saved display and sound settings at start.
	/// </summary>
	public static void GetResolution()
	{
		GetQuality();
		QualitySettings.SetQualityLevel(m_Quality, true);
		Application.targetFrameRate = m_FrameQuality;
		AudioListener.volume = m_Voice;
	}

	/// <summary>
	/// Wipes everything saved on this device (a new account starts clean).
	/// </summary>
	public static void ResetAll()
	{
		PlayerPrefs.DeleteAll();
	}

	public static void SetLanguage()
	{
		PlayerPrefs.SetInt("m_Language", (int)m_Language);
	}

	public static void SetQuality()
	{
		PlayerPrefs.SetInt("m_Quality", m_Quality);
	}

	public static void GetQuality()
	{
		m_Quality = PlayerPrefs.GetInt("m_Quality", m_Quality);
	}

	public static void SetFrameQuality()
	{
		PlayerPrefs.SetInt("m_FrameQuality", m_FrameQuality);
	}

	public static void SetVoice()
	{
		PlayerPrefs.SetFloat("m_Voice", m_Voice);
	}

	public static void SetGameTheme()
	{
		PlayerPrefs.SetInt("m_GameTheme", (int)m_GameTheme);
	}

	public static void GetGameTheme()
	{
		m_GameTheme = (GameTheme)PlayerPrefs.GetInt("m_GameTheme", (int)m_GameTheme);
	}

	public static void SetSelfHost()
	{
		PlayerPrefs.SetInt("b_SelfHost", b_SelfHost ? 1 : 0);
	}

	public static void GetSelfHost()
	{
		b_SelfHost = PlayerPrefs.GetInt("b_SelfHost", b_SelfHost ? 1 : 0) == 1;
	}

	public static void SetRegion()
	{
		PlayerPrefs.SetInt("m_Region", (int)m_Region);
	}

	public static void GetRegion()
	{
		m_Region = (CloudRegionCode)PlayerPrefs.GetInt("m_Region", (int)m_Region);
	}

	/// <summary>
	/// ELO change of cups: k * (result - expected), where result is 1 for a win and 0 for a loss,
	/// and expected = 1 / (1 + 10^(-deltaCups / 400)) with deltaCups the player's cups minus the
	/// opponents'. Evenly matched, a win gives k / 2.
	/// </summary>
	public static int EloDeltaCupNum(int result, int k, int deltaCups)
	{
		double expected = 1.0 / (1.0 + Math.Pow(10.0, -deltaCups / 400.0));
		return (int)Math.Round(k * (result - expected));
	}

	/// <summary>
	/// The font of each language; the fonts are art the scene supplies.
	/// </summary>
	public class FontSwitcher
	{
		public Font font_Chinese;
		public Font font_TraChinese;
		public Font font_English;
	}
}
