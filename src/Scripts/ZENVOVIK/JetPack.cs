/*
 * Shows the flame only while the jetpack is both enabled and thrusting.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public class JetPack : MonoBehaviour
	{
		[SerializeField] private GameObject m_Flame;

		public void SetState(bool enabled, bool thrusting)
		{
			m_Flame.SetActive(enabled && thrusting);
		}
	}
}
