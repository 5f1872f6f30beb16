namespace ZENVOVIK
{
	public class MainDefines
	{
		//first person camera: the player is always armed
		public static bool FPS_CAMERA = false;
		public static float PEDESTRIANS_BASE_OFFSET = 0.0f;
	}
}
