/*
 * Settings page for language and server region, each shown as three mutually exclusive markers. On
 * open it loads the stored values and replays the matching button handler to mark them. Language
 * clicks apply at once, setting the font and the language service. Region clicks only change
 * SystemSingleton fields, which BttnClick_Close saves together with the language and self-host.
 */
using UnityEngine;

public class UIPanel_SystemSetting_Language : MonoBehaviour
{
    public GameObject selected_CHN;
    public GameObject selected_TraCHN;
    public GameObject selected_ENG;

    public GameObject selected_Asia;
    public GameObject selected_China;
    public GameObject selected_Us;

    void Start()
    {
        // Self-host and region are read first. The marker matching the loaded values is then
        // selected on open.
        SystemSingleton.GetSelfHost();
        SystemSingleton.GetRegion();
        // Self-host takes precedence, so a stored region is ignored while self-host is on. A
        // region other than asia or us leaves the region markers unchanged.
        if (SystemSingleton.b_SelfHost)
        {
            BttnClick_Region_China();
        }
        else if (SystemSingleton.m_Region == CloudRegionCode.asia)
        {
            BttnClick_Region_Asia();
        }
        else if (SystemSingleton.m_Region == CloudRegionCode.us)
        {
            BttnClick_Region_US();
        }

        // These checks use the current m_Language value; any language other than these three
        // leaves the markers as they are.
        if (SystemSingleton.m_Language == SystemLanguage.ChineseSimplified)
        {
            BttnClick_Language_Chinese();
        }   
        if (SystemSingleton.m_Language == SystemLanguage.ChineseTraditional)
        {
            BttnClick_Language_TraditionChinese();
        } 
        if (SystemSingleton.m_Language == SystemLanguage.English)
        {
            BttnClick_Language_English();
        }    
    }

    void ResetAllLanguageSelected()
    {
        selected_CHN.SetActive(false);
        selected_TraCHN.SetActive(false);
        selected_ENG.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Language_Chinese()
    {
        ResetAllLanguageSelected();
        selected_CHN.SetActive(true);
        SystemSingleton.m_Language = SystemLanguage.ChineseSimplified;
        SystemSingleton.m_Font = SystemSingleton.m_FontSwitcher.font_Chinese;

        // The enum name with any spaces removed becomes the language identifier, for example
        // ChineseSimplified.
        Language.LanguageService.Instance.Language = new Language.LanguageInfo(SystemSingleton.m_Language.ToString().Replace(" ", string.Empty));
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Language_TraditionChinese()
    {
        ResetAllLanguageSelected();
        selected_TraCHN.SetActive(true);
        SystemSingleton.m_Language = SystemLanguage.ChineseTraditional;
        SystemSingleton.m_Font = SystemSingleton.m_FontSwitcher.font_TraChinese;

        Language.LanguageService.Instance.Language = new Language.LanguageInfo(SystemSingleton.m_Language.ToString().Replace(" ", string.Empty));
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Language_English()
    {
        ResetAllLanguageSelected();
        selected_ENG.SetActive(true);
        SystemSingleton.m_Language = SystemLanguage.English;
        SystemSingleton.m_Font = SystemSingleton.m_FontSwitcher.font_English;

        Language.LanguageService.Instance.Language = new Language.LanguageInfo(SystemSingleton.m_Language.ToString().Replace(" ", string.Empty));
    }

    void ResetAllRegionSelected()
    {
        selected_Asia.SetActive(false);
        selected_China.SetActive(false);
        selected_Us.SetActive(false);
    }

    /// <summary>
    /// Clears self-host so the cloud region applies; nothing is saved until BttnClick_Close.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Region_Asia()
    {
        SystemSingleton.b_SelfHost = false;
        SystemSingleton.m_Region = CloudRegionCode.asia;
        ResetAllRegionSelected();
        selected_Asia.SetActive(true);
    }

    /// <summary>
    /// Selecting China turns self-host on and leaves m_Region as it was.
    /// </summary>
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Region_China()
    {
        SystemSingleton.b_SelfHost = true;
        ResetAllRegionSelected();
        selected_China.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Region_US()
    {
        SystemSingleton.b_SelfHost = false;
        SystemSingleton.m_Region = CloudRegionCode.us;
        ResetAllRegionSelected();
        selected_Us.SetActive(true);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Close()
    {
        // Saves the three settings chosen on this page, then applies the current language to the
        // language service again.
        SystemSingleton.SetLanguage();
        SystemSingleton.SetRegion();
        SystemSingleton.SetSelfHost();
        Language.LanguageService.Instance.Language = new Language.LanguageInfo(SystemSingleton.m_Language.ToString().Replace(" ", string.Empty));
    }
}
