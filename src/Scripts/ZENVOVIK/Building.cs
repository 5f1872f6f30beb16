/*
 * Holds one building's type, enter and exit points, interior and optional purchase trigger.
 * Callers read the positions and show or hide the interior and the purchase trigger.
 */
using UnityEngine;

namespace ZENVOVIK
{
	//its EnterBuilding and ExitBuilding triggers are its children
	public class Building : MonoBehaviour
	{
		[SerializeField] private InteractionButtonType m_Type;
		[SerializeField] private Transform m_EnterPoint;
		[SerializeField] private Transform m_ExitPoint;
		[SerializeField] private GameObject m_Interior;
		//only the gun store has one
		[SerializeField] private GameObject m_PurchaseTrigger;

		public InteractionButtonType Type
		{
			get { return m_Type; }
		}

		public Vector3 EnterPosition
		{
			get { return m_EnterPoint.position; }
		}

		public Vector3 ExitPosition
		{
			get { return m_ExitPoint.position; }
		}

		public void ToggleBuilding(bool show)
		{
			m_Interior.SetActive(show);
		}

		public void TogglePurchaseTrigger(bool show)
		{
			// For a building without a purchase trigger, this call does nothing.
			if (m_PurchaseTrigger)
			{
				m_PurchaseTrigger.SetActive(show);
			}
		}
	}
}
