/*
 * Shows the blood overlay, then hides it after m_ShowTime seconds through a delayed Invoke.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public class BloodController : MonoBehaviour
	{
		[SerializeField] private GameObject m_BloodOverlay;
		[SerializeField] private float m_ShowTime = 0.5f;

		//blood on the screen for a moment
		public void ShowBlood()
		{
			m_BloodOverlay.SetActive(true);
			Invoke("HideBlood", m_ShowTime);
		}

		private void HideBlood()
		{
			m_BloodOverlay.SetActive(false);
		}
	}
}
