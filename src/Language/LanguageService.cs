using UnityEngine;

namespace Language
{
    /// <summary>
    /// Gives the text of a key in the current language. The texts are inspector data, one entry per
    /// language, file (a FileType name, such as "Common") and key; a key with no entry gives the
    /// caller's fallback, which is the key itself for the Chinese texts the files are written in.
    /// </summary>
    public class LanguageService : MonoBehaviour
    {
        [System.Serializable]
        public class Entry
        {
            public string language;
            public string file;
            public string key;
            public string value;
        }

        static LanguageService instance;

        /// <summary>
        /// The service of the scene, or a new one kept across scenes when there is none.
        /// </summary>
        public static LanguageService Instance
        {
            get
            {
                if (!instance)
                    instance = FindObjectOfType<LanguageService>();
                if (!instance)
                {
                    instance = new GameObject("LanguageService").AddComponent<LanguageService>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }

        public Entry[] entries = new Entry[0];

        LanguageInfo language;

        /// <summary>
        /// The current language; it starts as the player's chosen language (SystemSingleton).
        /// </summary>
        public LanguageInfo Language
        {
            get
            {
                if (language == null)
                    language = new LanguageInfo(SystemSingleton.m_Language.ToString().Replace(" ", string.Empty));
                return language;
            }
            set { language = value; }
        }

        public string GetFromFile(string file, string key, string fallback)
        {
            foreach (Entry entry in entries)
            {
                if (entry.language == Language.Name && entry.file == file && entry.key == key)
                    return entry.value;
            }
            return fallback;
        }
    }
}
