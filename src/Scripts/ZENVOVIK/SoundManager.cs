/*
 * Registers a static SoundManager in Awake and plays the props, metal and box clips as one-shots
 * on one shared AudioSource, so they can overlap.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public class SoundManager : MonoBehaviour
	{
		public static SoundManager Instance = null;

		[SerializeField] private AudioSource m_AudioSource;
		[SerializeField] private AudioClip m_PropsClip;
		[SerializeField] private AudioClip m_MetalClip;
		[SerializeField] private AudioClip m_BoxClip;

		private void Awake()
		{
			Instance = this;
		}

		public void PlayPropsAudio()
		{
			m_AudioSource.PlayOneShot(m_PropsClip);
		}

		public void PlayMetalAudio()
		{
			m_AudioSource.PlayOneShot(m_MetalClip);
		}

		public void PlayBoxAudio()
		{
			m_AudioSource.PlayOneShot(m_BoxClip);
		}
	}
}
