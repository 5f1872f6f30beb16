/*
 * Defines the interaction button types and the interaction sub-types, and an input manager that
 * registers itself as a static in Awake. It shows or hides UI buttons stored in arrays indexed by
 * those enums' values.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public enum InteractionButtonType
	{
		None,
		Vehicle,
		People,
		Blast,
		Building,
		GunStore,
		DanceBar,
		Restaurant
	}

	public enum InteractionType
	{
		None,
		PlantTimerBomb,
		ShowMiddleFinger,
		Slap,
		Dance
	}

	public class InputManager : MonoBehaviour
	{
		public static InputManager INPUT_MANAGER = null;

		public GameObject goToDanceBarButton;

		//one button for each InteractionButtonType and one sub button for each InteractionType
		[SerializeField] private GameObject[] m_InteractionButtons;
		[SerializeField] private GameObject[] m_SubInteractionButtons;

		private void Awake()
		{
			INPUT_MANAGER = this;
		}

		//None toggles them all
		public void ToggleInteractionButton(InteractionButtonType buttonType, bool show)
		{
			for (int i = 0; i < m_InteractionButtons.Length; i++)
			{
				// Element i stands for enum value i, so DanceBar toggles element 6. None toggles
				// every element, element 0 included.
				if (buttonType == InteractionButtonType.None || i == (int)buttonType)
				{
					m_InteractionButtons[i].SetActive(show);
				}
			}
		}

		public void ToggleSubInteractionButton(InteractionType interactionType, bool show)
		{
			// The array must hold an entry for each InteractionType value up to the one passed.
			m_SubInteractionButtons[(int)interactionType].SetActive(show);
		}

		public void Wasted()
		{
			// Dying is shown through UIManager's Wasted screen.
			UIManager.Instance.ToggleScreen(ScreenType.Wasted, true);
		}
	}
}
