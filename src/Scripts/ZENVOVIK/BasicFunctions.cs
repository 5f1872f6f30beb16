/*
 * Helpers over Transform trees: a depth-first search for a descendant by name, switching every
 * Rigidbody below a transform between kinematic and physical, and spawning a copy of a prefab.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public static class BasicFunctions
	{
		//any depth
		public static Transform GetTransformInChildsByName(this Transform parent, string name)
		{
			foreach (Transform child in parent)
			{
				// Each child's own name is tested before its subtree, so the first match in child
				// order wins. The parent's own name is never tested.
				Transform found = child.name == name ? child : GetTransformInChildsByName(child, name);
				if (found)
				{
					return found;
				}
			}
			return null;
		}

		//ragdoll off: the bodies below, not its own
		public static void DesactivateChildsRigidBody(Transform parent)
		{
			SetChildsKinematic(parent, true);
		}

		//ragdoll on
		public static void ActivateChildsRigidBody(Transform parent)
		{
			SetChildsKinematic(parent, false);
		}

		/// <summary>
		/// This reaches every depth below, but never the body on the parent itself.
		/// </summary>
		private static void SetChildsKinematic(Transform parent, bool kinematic)
		{
			foreach (Transform child in parent)
			{
				Rigidbody body = child.GetComponent<Rigidbody>();
				if (body)
				{
					body.isKinematic = kinematic;
				}
				SetChildsKinematic(child, kinematic);
			}
		}

		//puts a copy of the prefab there
		public static void Spawn(this Transform prefab, Vector3 position)
		{
			Object.Instantiate(prefab, position, prefab.rotation);
		}
	}
}
