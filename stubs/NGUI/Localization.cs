// Replacement for NGUI's Localization: the text table of the game's language, read from the
// game's data ("English", one "key = value" line each). A key it lacks comes back as itself.
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	static Localization current;
	readonly Dictionary<string, string> table = new Dictionary<string, string>();

	public string currentLanguage = "English";

	public static Localization instance
	{
		get
		{
			if (current == null) current = new Localization();
			return current;
		}
	}

	Localization()
	{
		TextAsset asset = Resources.Load(currentLanguage) as TextAsset;
		if (asset == null) return;
		foreach (string line in asset.text.Split('\n'))
		{
			int split = line.IndexOf('=');
			if (split > 0) table[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
		}
	}

	public string Get(string key)
	{
		return table.TryGetValue(key, out string value) ? value : key;
	}
}
