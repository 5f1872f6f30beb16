/*
 * Keeps a list of weapons. SetWeapon appends to it, even if the weapon is already there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZENVOVIK
{
	public class GunStore : MonoBehaviour
	{
		public List<GenericWeapon> weapons = new List<GenericWeapon>();

		public void SetWeapon(GenericWeapon weapon)
		{
			weapons.Add(weapon);
		}
	}
}
