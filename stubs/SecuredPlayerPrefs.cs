// Stands in for the save kit's SecuredPlayerPrefs: values kept through the engine's PlayerPrefs, int arrays as comma lists, each value signed with the secret key.
using System;
using System.Linq;
using UnityEngine;

public static class SecuredPlayerPrefs
{
	static string secretKey = "";

	public static void SetSecretKey(string key) { secretKey = key ?? ""; }

	// Each value is stored as "text|check"; a value whose check does not match the key is treated as missing.
	static string Sign(string text)
	{
		int h = 17;
		foreach (char c in secretKey + "|" + text) h = unchecked(h * 31 + c);
		return text + "|" + (h & 0x7fffffff).ToString("x");
	}

	static string Read(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return null;
		string stored = PlayerPrefs.GetString(key, "");
		int bar = stored.LastIndexOf('|');
		if (bar < 0) return null;
		string text = stored.Substring(0, bar);
		return Sign(text) == stored ? text : null;
	}

	static void Write(string key, string text) { PlayerPrefs.SetString(key, Sign(text)); }

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		float v;
		string text = Read(key);
		return text != null && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public static void SetFloat(string key, float value) { Write(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

	public static int[] GetIntArray(string key, int[] defaultValue = null)
	{
		string text = Read(key);
		if (text == null) return defaultValue;
		if (text.Length == 0) return new int[0];
		try {
			return text.Split(',').Select(int.Parse).ToArray();
		} catch (FormatException) {
			return defaultValue;
		}
	}

	public static void SetIntArray(string key, int[] value) { Write(key, string.Join(",", value ?? new int[0])); }

	public static void Save() { PlayerPrefs.Save(); }

	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
}
