// Replacement for Easy Save 2: values saved under tags in one real file in
// Application.persistentDataPath. A failure to read or write throws ES2Exception.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class ES2Exception : Exception
{
	public ES2Exception(string message, Exception inner = null) : base(message, inner) { }
}

public static class ES2
{
	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "save.es2"); } }

	static Dictionary<string, string> ReadAll()
	{
		try
		{
			if (!File.Exists(FilePath)) return new Dictionary<string, string>();
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
		}
		catch (Exception e) when (e is IOException || e is JsonException || e is UnauthorizedAccessException)
		{
			throw new ES2Exception("Could not read " + FilePath + ": " + e.Message, e);
		}
	}

	public static void Save<T>(T data, string tag)
	{
		Dictionary<string, string> all = ReadAll();
		all[tag] = JsonSerializer.Serialize(data);
		try { File.WriteAllText(FilePath, JsonSerializer.Serialize(all)); }
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
		{
			throw new ES2Exception("Could not write " + FilePath + ": " + e.Message, e);
		}
	}

	public static bool Exists(string tag) { return ReadAll().ContainsKey(tag); }

	public static T Load<T>(string tag)
	{
		if (!ReadAll().TryGetValue(tag, out string json)) throw new ES2Exception("No data saved under the tag '" + tag + "'.");
		try { return JsonSerializer.Deserialize<T>(json); }
		catch (JsonException e) { throw new ES2Exception("The data under '" + tag + "' is not a " + typeof(T).Name + ".", e); }
	}

	public static T[] LoadArray<T>(string tag) { return Load<T[]>(tag); }
}
