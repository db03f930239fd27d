/*
 * Shows exactly the panel that matches SystemSingleton.m_GameTheme. SwitchTheme hides all three
 * panels and then enables one, so a theme outside the three leaves all of them hidden. It runs on
 * Start and again whenever the theme settings page calls it.
 */
using UnityEngine;

public class UIPanel_ThemeSwitch : MonoBehaviour
{
    public GameObject panel_Theme_Default;
    public GameObject panel_Theme_NewYear;
    public GameObject panel_Theme_3v3;

    void Start()
    {
        SwitchTheme();
    }

    public void SwitchTheme()
    {
        panel_Theme_Default.SetActive(false);
        panel_Theme_NewYear.SetActive(false);
        panel_Theme_3v3.SetActive(false);

        if (SystemSingleton.m_GameTheme == GameTheme.Default)
        {
            panel_Theme_Default.SetActive(true);
        }
        else if (SystemSingleton.m_GameTheme == GameTheme.NewYear)
        {
            panel_Theme_NewYear.SetActive(true);
        }
        else if (SystemSingleton.m_GameTheme == GameTheme.Multi_3v3)
        {
            panel_Theme_3v3.SetActive(true);
        }
    }
}
