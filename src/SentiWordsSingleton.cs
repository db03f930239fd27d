/// <summary>
/// Screens text against the static SentiWords list, letting everything through while it is null:
/// s_CheckSentiWord replaces each listed word with a fixed marker, b_CheckSentiWord returns false
/// on the first hit.
/// </summary>
public class SentiWordsSingleton
{
    public static string[] SentiWords;

    public static string s_CheckSentiWord(string t)
    {
        if (SentiWords == null)
        {
            return t;
        }
        foreach (string sentiWord in SentiWords)
        {
            // Empty entries are skipped, since every string contains the empty string.
            if (t.Contains(sentiWord) && !sentiWord.Equals(string.Empty))
            {
                t = t.Replace(sentiWord, "（..咕咕咕..）");
            }
        }
        return t;
    }

    public static bool b_CheckSentiWord(string t)
    {
        if (SentiWords == null)
        {
            return true;
        }
        foreach (string sentiWord in SentiWords)
        {
            if (t.Contains(sentiWord) && !sentiWord.Equals(string.Empty))
            {
                return false;
            }
        }
        return true;
    }
}
