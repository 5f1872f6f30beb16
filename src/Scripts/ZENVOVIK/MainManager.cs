using UnityEngine;

namespace ZENVOVIK
{
	public class MainManager : MonoBehaviour
	{
		public static MainManager MAIN_MANAGER = null;

		//the controllable under the player's control
		public GenericControllable mainCharacter;
		public GenericVehicle lastRealVehicle;
		public Transform HospitalSpawnPoint;

		//interiors
		public GameObject gunShop;
		public GameObject danceBar;

		private void Awake()
		{
			MAIN_MANAGER = this;
		}

		public void SetMainCharToPlayer()
		{
			mainCharacter = Pedestrian.MAIN_PEDESTRIAN;
		}

		//gets the player out of the vehicle it sits in, on foot nothing happens
		public void ExitVehilceForcefully()
		{
			if (Pedestrian.MAIN_PEDESTRIAN.IdleInCar)
			{
				Pedestrian.MAIN_PEDESTRIAN.LeavingTheCar = true;
				SetMainCharToPlayer();
			}
		}
	}
}
