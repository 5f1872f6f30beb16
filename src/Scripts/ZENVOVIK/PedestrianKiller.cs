using UnityEngine;

namespace ZENVOVIK
{
	//fists, kicking foot, bat and bullets
	public class PedestrianKiller : MonoBehaviour
	{
		public float damage = 10;
		public int damageRandomSplitter = 1;
		public float speed = 2;
		public bool weAreAI = false;
		public bool handWeapon = false;

		//hurts the pedestrians of the other side
		private void OnTriggerEnter(Collider other)
		{
			Pedestrian pedestrian = other.GetComponent<Pedestrian>();
			if (pedestrian && pedestrian.weAreAI != weAreAI)
			{
				pedestrian.Hit(transform.position, speed, damage / Random.Range(1, damageRandomSplitter + 1),
					true, true, false, false, name);
			}
		}
	}
}
