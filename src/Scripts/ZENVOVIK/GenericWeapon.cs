/*
 * The three weapon types, and a component holding a weapon's fire interval, sprite, flags and
 * bullet prefab.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public enum WeaponType
	{
		Rifle,
		Grenade,
		Bazooka
	}

	public class GenericWeapon : MonoBehaviour
	{
		public WeaponType type;
		public float timeBetweenShoots = 0.2f;
		public Sprite gunSprite;
		public bool inUse = false;
		public bool isUnlocked = false;
		public GameObject bulletPrefab;
	}
}
