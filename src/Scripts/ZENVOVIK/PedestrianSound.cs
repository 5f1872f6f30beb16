/*
 * Pedestrian sounds: one-shot clips chosen by AudioType, and footsteps timed by distance walked.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public enum AudioType
	{
		FallFromBuilding,
		PlayerNearBy,
		TriggerEnter,
		TriggerExit,
		Abuse,
		ProvokePedestrian,
		KilledPedestrian
	}

	public class PedestrianSound : MonoBehaviour
	{
		[SerializeField] private AudioSource m_AudioSource;
		//one clip for each AudioType
		[SerializeField] private AudioClip[] m_Clips;
		[SerializeField] private AudioClip m_FootStep;
		[SerializeField] private float m_StepLength = 1.0f;

		private float m_Walked = 0;

		public void PlayAudio(AudioType audioType)
		{
			// The AudioType's value indexes m_Clips, so the clips must follow enum order.
			m_AudioSource.PlayOneShot(m_Clips[(int)audioType]);
		}

		//a step each m_StepLength walked, 0 is standing
		public void UpdateFootSounds(int speed, bool grounded)
		{
			if (grounded && speed != 0)
			{
				// With speed 2 and 0.02 s frames, each frame adds 0.04, so there is a step every
				// 25 frames when m_StepLength is 1. Standing still or being off the ground keeps
				// the distance collected so far.
				m_Walked += Mathf.Abs(speed) * Time.deltaTime;
				if (m_Walked >= m_StepLength)
				{
					// Whatever was walked beyond m_StepLength is dropped, not carried into the
					// next step.
					m_Walked = 0;
					m_AudioSource.PlayOneShot(m_FootStep);
				}
			}
		}
	}
}
