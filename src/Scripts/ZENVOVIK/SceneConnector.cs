namespace ZENVOVIK
{
	public class SceneConnector
	{
		//while any of them is set the player's controls are ignored
		public static bool PAUSE_MODE = false;
		public static bool SPECIAL_PAUSE = false;
		public static bool STORE_PAUSE = false;
	}
}
