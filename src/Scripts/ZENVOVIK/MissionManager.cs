/*
 * Registers a static MissionManager in Awake, and starts or stops the looping swim and jetpack
 * sounds.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public class MissionManager : MonoBehaviour
	{
		public static MissionManager MISSION_MANAGER = null;

		//null while no mission runs
		public GameObject actualEnabledMission = null;

		[SerializeField] private AudioSource m_SwimSound;
		[SerializeField] private AudioSource m_JetpackSound;

		private void Awake()
		{
			MISSION_MANAGER = this;
		}

		public void PlaySwimSound(bool play)
		{
			PlayLoop(m_SwimSound, play);
		}

		public void PlayJetpackSound(bool up, bool enabled)
		{
			PlayLoop(m_JetpackSound, up && enabled);
		}

		/// <summary>
		/// Play or Stop is called only when the state changes, so calling this every frame does not
		/// restart a loop that is already playing.
		/// </summary>
		private void PlayLoop(AudioSource sound, bool play)
		{
			if (play && !sound.isPlaying)
			{
				sound.Play();
			}
			else if (!play && sound.isPlaying)
			{
				sound.Stop();
			}
		}
	}
}
