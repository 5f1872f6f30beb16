using UnityEngine;

namespace ZENVOVIK
{
	public class BasicDefines
	{
		//hidden objects are put far from the world
		public static readonly Vector3 TOO_FAR_POSITION = new Vector3(100000, -100000, 100000);
	}
}
