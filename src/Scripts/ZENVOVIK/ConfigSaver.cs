using UnityEngine;

namespace ZENVOVIK
{
	//the player's saved config, JSON under a PlayerPrefs key
	public class ConfigSaver
	{
		public const string SAVE_KEY = "ConfigSaver";
		public static ConfigSaver CONFIG_SAVER = null;

		public Parameters parameters;

		public class Parameters
		{
			//1 where the weapon of that index is unlocked
			public int[] listOfUnlockedWeapons = new int[16];
		}

		public static void LoadIfNotExists()
		{
			if (CONFIG_SAVER == null)
			{
				CONFIG_SAVER = new ConfigSaver();
				string json = PlayerPrefs.GetString(SAVE_KEY);
				CONFIG_SAVER.parameters = json.Length > 0 ? JsonUtility.FromJson<Parameters>(json) : new Parameters();
			}
		}
	}
}
