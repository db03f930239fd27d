/*
 * Looks up localized strings through LanguageService by file and key, and formats strings with
 * arguments.
 */
using Language;
using UnityEngine;
 
public class StrUtil
{

	public static string GetText(FileType File, string text)
	{
		text = (Language.LanguageService.Instance.GetFromFile(File.ToString(), text, text) as string);
		return text;
	}

	public static string GetText(string text)
	{
		// Same lookup as the FileType overload, with the file fixed to "Common".
		text = (Language.LanguageService.Instance.GetFromFile("Common", text, text) as string);
		return text;
	}

	/// <summary>
	/// This overload does no lookup, so a caller wanting a translated pattern must translate it
	/// first.
	/// </summary>
	public static string GetText(string text, params object[] args)
	{
		return string.Format(text, args);
	}
}
