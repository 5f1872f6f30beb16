// Stand-in for the Unity engine (UnityEngine.UI): an Image that only holds its sprite. Not Unity.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;

		//sizes the image to its sprite; nothing is drawn here
		public void SetNativeSize()
		{
		}
	}
}
