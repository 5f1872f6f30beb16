/*
 * Each frame, turns its object about the vertical axis by the MoveTouchpad_X axis times
 * sensitivity, without scaling by frame time.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace ZENVOVIK
{
	//turns the player with the touchpad
	public class SmoothMouseLook : MonoBehaviour
	{
		public float sensitivity = 1.0f;

		private void Update()
		{
			transform.Rotate(new Vector3(0, CrossPlatformInputManager.GetAxis("MoveTouchpad_X") * sensitivity, 0));
		}
	}
}
