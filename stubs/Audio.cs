// Stand-in for the Unity engine (UnityEngine): audio that writes each clip it plays to the console. Not Unity.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name + " (" + name + ")");
		}

		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("sound stopped: " + clip.name + " (" + name + ")");
		}
	}
}
