/*
 * Static pass-through to Unity's PlayerPrefs, limited to setting, getting and checking string
 * keys.
 */
using UnityEngine;

namespace MelriRia
{
	public static class PlayerPreferencesWriter
	{
		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}
	}
}
