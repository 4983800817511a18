using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts of the current language, from the Resources text file Languages/&lt;language&gt;, one
/// key=value a line. An unknown key returns the key itself.
/// </summary>
public class Language
{
	public static string DEFAULT_LANGUAGE = "english";

	private static Dictionary<string, string> s_texts = new Dictionary<string, string>();
	private static string s_loaded = null;

	/// <summary>
	/// The language setting, stored under eGameSettingsItem.language.
	/// </summary>
	public static string Current
	{
		get { return PlayerPrefs.GetString(eGameSettingsItem.language.ToString(), DEFAULT_LANGUAGE); }
	}

	public static string Get(string key)
	{
		if (s_loaded != Current)
		{
			Load(Current);
		}

		string text;
		return s_texts.TryGetValue(key, out text) ? text : key;
	}

	private static void Load(string language)
	{
		s_loaded = language;
		s_texts.Clear();

		TextAsset asset = Resources.Load("Languages/" + language) as TextAsset;
		if (asset == null)
		{
			Debug.LogWarning("Language - no text file for " + language);
			return;
		}

		foreach (string line in asset.text.Split('\n'))
		{
			int split = line.IndexOf('=');
			if (line.StartsWith("#") || split < 0)
				continue;
			s_texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
		}
	}
}
