/*
 * Sets a UI Text's string from a language file by key and picks its font from SystemSingleton's
 * language. Start caches the service singleton, the label and the current language name. Update
 * compares that cached name with the service's name each frame and re-fetches the font and text
 * only when it differs. Update relies on Localization and label being set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Language
{
    [AddComponentMenu("Language/LanguageText")]
    [RequireComponent(typeof(Text))]
    public class LanguageText : MonoBehaviour
    {
        [HideInInspector] public string File = "Language";
        [HideInInspector] public string Language;
        [HideInInspector] public string Key;
        [HideInInspector] public string Value;

        public LanguageService Localization;

        Text label;

        string m_Name;

        private void Start()
        {
            Localization = LanguageService.Instance;
            m_Name = Localization.Language.Name;
            label = GetComponent<Text>();
            // The label's existing text is passed as the third argument to GetFromFile along with
            // the file name and key.
            label.text = Localization.GetFromFile(File, Key, label.text);

            // The font follows SystemSingleton.m_Language, not the service's language name; a
            // language other than these three leaves the current font in place.
            if(SystemSingleton.m_Language == SystemLanguage.Chinese)
            {
                label.font = SystemSingleton.m_FontSwitcher.font_Chinese;
            }
            else if(SystemSingleton.m_Language == SystemLanguage.ChineseTraditional)
            {
                label.font = SystemSingleton.m_FontSwitcher.font_TraChinese;
            }
            else if(SystemSingleton.m_Language == SystemLanguage.English)
            {
                label.font = SystemSingleton.m_FontSwitcher.font_English;
            }
        }

        private void Update()
        {
            // Only a change in the service's language name triggers a refresh, so the label is not
            // rewritten on frames where the name stays the same.
            if (string.Compare(m_Name, Localization.Language.Name) != 0)
            {
                m_Name = Localization.Language.Name;

                if(SystemSingleton.m_Language == SystemLanguage.Chinese)
                {
                    label.font = SystemSingleton.m_FontSwitcher.font_Chinese;
                }
                else if(SystemSingleton.m_Language == SystemLanguage.ChineseTraditional)
                {
                    label.font = SystemSingleton.m_FontSwitcher.font_TraChinese;
                }
                else if(SystemSingleton.m_Language == SystemLanguage.English)
                {
                    label.font = SystemSingleton.m_FontSwitcher.font_English;
                }

                // The text is fetched again after the font is swapped, using the same file and key
                // as in Start.
                label.text = Localization.GetFromFile(File, Key, label.text);
            }
        }
    }
}
