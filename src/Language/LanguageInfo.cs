namespace Language
{
    /// <summary>
    /// A language by its name, the SystemLanguage name without spaces, for example "English".
    /// </summary>
    public class LanguageInfo
    {
        public string Name;

        public LanguageInfo(string name)
        {
            Name = name;
        }
    }
}
