/*
 * Fires physical bullets: ShootNewPhyBullet copies the weapon's bullet prefab at the weapon,
 * turned as the shooter, tells its PedestrianKiller whether AI fired, launches it along the
 * shooter's forward at that killer's speed, and destroys it m_BulletLifeTime seconds later. Awake
 * publishes the instance through WEAPON_MANAGER.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZENVOVIK
{
	public class WeaponManager : MonoBehaviour
	{
		public static WeaponManager WEAPON_MANAGER = null;

		//a GenericWeapon on each child
		public GameObject weaponsPrefab;
		public GameObject ManualWeaponPrefab;
		public bool canShootBazooka = false;
		public Image gunImage;
		public Sprite handSprite;
		[SerializeField] private float m_BulletLifeTime = 3.0f;

		private void Awake()
		{
			WEAPON_MANAGER = this;
		}

		//the bullet leaves the weapon along the shooter's facing
		public void ShootNewPhyBullet(bool weAreAI, Pedestrian shooter, GenericWeapon weapon, string caller)
		{
			GameObject bullet = Instantiate(weapon.bulletPrefab, weapon.transform.position, shooter.transform.rotation);
			PedestrianKiller killer = bullet.GetComponent<PedestrianKiller>();
			killer.weAreAI = weAreAI;
			bullet.GetComponent<Rigidbody>().velocity = killer.speed * shooter.transform.forward;
			Destroy(bullet, m_BulletLifeTime);
		}
	}
}
