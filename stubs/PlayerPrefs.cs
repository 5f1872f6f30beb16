// Stand-in for the Unity engine (UnityEngine): the player's saved data, kept in memory, and JsonUtility, which hands
// on to System.Text.Json. Not Unity.
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		public static int GetInt(string key) => s_Values.GetValueOrDefault(key) is int value ? value : 0;
		public static float GetFloat(string key) => s_Values.GetValueOrDefault(key) is float value ? value : 0;
		public static string GetString(string key) => s_Values.GetValueOrDefault(key) as string ?? "";
		public static void SetInt(string key, int value) => s_Values[key] = value;
		public static void SetFloat(string key, float value) => s_Values[key] = value;
		public static void SetString(string key, string value) => s_Values[key] = value;
		public static void DeleteAll() => s_Values.Clear();
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}
