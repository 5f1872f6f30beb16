/*
 * Defines the screen types and a UI manager, registered as a static in Awake, that shows or hides
 * screens indexed by ScreenType value and adds to the stored cash.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public enum ScreenType
	{
		GameUI,
		GunStore,
		FadeBG,
		DanceBarEntry,
		Wasted,
		BuyMedPack
	}

	public class UIManager : MonoBehaviour
	{
		public static UIManager Instance = null;

		public GunStore GunStore;
		public BloodController BloodController;

		//one screen for each ScreenType
		[SerializeField] private GameObject[] m_Screens;

		private void Awake()
		{
			Instance = this;
		}

		public void ToggleScreen(ScreenType screenType, bool show)
		{
			m_Screens[(int)screenType].SetActive(show);
		}

		public void RecieveCash(int cash)
		{
			// An absent "Cash" key reads as 0. A negative amount subtracts.
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + cash);
		}
	}
}
