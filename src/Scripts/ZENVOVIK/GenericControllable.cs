/*
 * Lists the kinds of controllable objects and defines their base component, which holds the alive
 * flag, the interaction type and the camera focus settings. Its virtual hooks do nothing or return
 * false here, leaving subclasses to override them.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public enum cControllableType
	{
		car,
		motorcycle,
		boat,
		helicopter,
		cycle,
		blastableObj
	}

	//everything the player can control: pedestrians and vehicles
	public class GenericControllable : MonoBehaviour
	{
		public bool alive = true;
		public cControllableType controllableType;
		public InteractionType interactionType;

		//camera focus points, set on the prefab
		public Transform mainFocus;
		public Transform mainFocusNormal;
		public Transform mainFocusShooting;
		public Vector3 focusOffset;
		public Vector3 cameraLookAtExtraOffset;
		public bool EnableSpecialCamera = false;

		/// <summary>
		/// Returns the public alive field unchanged.
		/// </summary>
		public bool GetAlive()
		{
			return alive;
		}

		public virtual void CheckActivation()
		{
		}

		protected virtual void UpdateInteraction()
		{
		}

		public virtual void DisableOnDamage()
		{
		}

		public virtual bool GetCrossHairEnabled()
		{
			return false;
		}

		public virtual bool GetArmed()
		{
			return false;
		}

		public virtual bool Swimming
		{
			get { return false; }
		}
	}
}
