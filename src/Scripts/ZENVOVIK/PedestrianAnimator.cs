/*
 * Passes an interaction type to the Animator on the same object, as its integer InteractionType
 * parameter.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public class PedestrianAnimator : MonoBehaviour
	{
		private Animator m_Animator;

		private void Awake()
		{
			m_Animator = GetComponent<Animator>();
		}

		public void UpdateInteraction(InteractionType interactionType)
		{
			m_Animator.SetInteger("InteractionType", (int)interactionType);
		}
	}
}
