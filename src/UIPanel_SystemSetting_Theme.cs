/*
 * Settings page for the game theme, with three selection markers. Start loads the stored theme and
 * replays the matching click. Each click marks its option, stores and saves the theme, then asks a
 * UIPanel_ThemeSwitch to swap the visible theme panels; the switcher is found once and cached.
 */
using UnityEngine;

public class UIPanel_SystemSetting_Theme : MonoBehaviour
{
    public GameObject select_default;
    public GameObject select_newyear;
    public GameObject select_3v3;

    private UIPanel_ThemeSwitch themeSwitcher;

    void Start()
    {
        SystemSingleton.GetGameTheme();

        if (SystemSingleton.m_GameTheme == GameTheme.Default)
        {
            BttnClick_Theme_Default();
        }
        else if (SystemSingleton.m_GameTheme == GameTheme.NewYear)
        {
            BttnClick_Theme_NewYear();
        }
        else if (SystemSingleton.m_GameTheme == GameTheme.Multi_3v3)
        {
            BttnClick_Theme_3v3();
        }
    }

    /// <summary>
    /// Because this method is named Reset, Unity also calls it in the editor when the component is
    /// reset in the Inspector.
    /// </summary>
    void Reset()
    {
        select_default.SetActive(false);
        select_newyear.SetActive(false);
        select_3v3.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Theme_Default()
    {
        Reset();
        select_default.SetActive(true);
        SystemSingleton.m_GameTheme = GameTheme.Default;
        SystemSingleton.SetGameTheme();

        RefreshWithNewTheme();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Theme_NewYear()
    {
        Reset();
        select_newyear.SetActive(true);
        SystemSingleton.m_GameTheme = GameTheme.NewYear;
        SystemSingleton.SetGameTheme();

        RefreshWithNewTheme();
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Theme_3v3()
    {
        Reset();
        select_3v3.SetActive(true);
        SystemSingleton.m_GameTheme = GameTheme.Multi_3v3;
        SystemSingleton.SetGameTheme();

        RefreshWithNewTheme();
    }

    void RefreshWithNewTheme()
    {
        // The lookup is repeated for as long as no switcher has been found, so one created later
        // is still reached. With none present, the theme is only saved.
        if (!themeSwitcher)
        {
            themeSwitcher = (UIPanel_ThemeSwitch)(FindObjectOfType(typeof(UIPanel_ThemeSwitch)));   
        }
        if (themeSwitcher)
        {
            themeSwitcher.SwitchTheme();
        }
    }
}
