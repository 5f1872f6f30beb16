// Stand-in for Standard Assets' CrossPlatformInputManager: the touch controls' axes and buttons, fed by the device,
// which here is the host. Not Standard Assets.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		//each held button with the frame count when it was pressed
		private static readonly Dictionary<string, int> s_Held = new Dictionary<string, int>();

		public static float GetAxis(string name) => s_Axes.GetValueOrDefault(name);
		public static bool GetButton(string name) => s_Held.ContainsKey(name);
		public static bool GetButtonDown(string name) => s_Held.TryGetValue(name, out int frame) && frame == Time.frameCount - 1;
		public static void SetAxis(string name, float value) => s_Axes[name] = value;
		public static void SetButtonDown(string name) => s_Held[name] = Time.frameCount;
		public static void SetButtonUp(string name) => s_Held.Remove(name);

		internal static void Reset()
		{
			s_Axes.Clear();
			s_Held.Clear();
		}
	}
}
