// Stand-in for the Unity engine (UnityEngine): a little physics where every collider is an axis-aligned box:
// bodies that move and fall, contact and trigger messages, and raycasts. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal override bool on => enabled;

		//the nearest Rigidbody on this object or above it
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body)
					{
						return body;
					}
				}
				return null;
			}
		}

		internal virtual void Bounds(out Vector3 min, out Vector3 max)
		{
			// Any collider but a BoxCollider is a single point at its transform's position here,
			// so it overlaps only a box that contains that point, unlike Unity's sphere, capsule
			// and mesh colliders.
			min = max = transform.position;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 worldCenter = transform.position + transform.rotation * center;
			// The box ignores the transform's rotation and scale, staying axis-aligned at its own
			// size, while only the center offset turns with the rotation; Unity's BoxCollider
			// turns and scales with its transform.
			min = worldCenter - size / 2;
			max = worldCenter + size / 2;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// The physics here never turns a body by angularVelocity, and bodies have no mass or drag,
		/// unlike Unity's Rigidbody.
		/// </summary>
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform;
		public GameObject gameObject => transform.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform => collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform;
	}

	public static class Physics
	{
		private const float Gravity = -9.81f;
		//touching within this counts as meeting, so that what rests on the ground keeps meeting it
		private const float ContactOffset = 0.01f;
		//a body whose centre is off a box and only grazes its top slides off its edge, as a capsule does
		private const float EdgeGraze = 0.05f;

		internal static readonly HashSet<(Collider, Collider)> s_Meeting = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			List<Collider> colliders = EngineLoop.Live<Collider>();
			var bodies = new Dictionary<Collider, Rigidbody>();
			foreach (Collider collider in colliders)
			{
				bodies[collider] = collider.attachedRigidbody;
			}
			foreach (Rigidbody body in EngineLoop.Live<Rigidbody>())
			{
				if (!body.isKinematic)
				{
					if (body.useGravity)
					{
						body.velocity += new Vector3(0, Gravity * Time.deltaTime, 0);
					}
					body.transform.position += body.velocity * Time.deltaTime;
					foreach (Collider own in colliders)
					{
						if (!own.isTrigger && bodies[own] == body)
						{
							foreach (Collider other in colliders)
							{
								if (!other.isTrigger && bodies[other] != body)
								{
									PushOut(body, own, other);
								}
							}
						}
					}
				}
			}

			var meeting = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i].m_Id < colliders[j].m_Id ? colliders[i] : colliders[j];
					Collider b = a == colliders[i] ? colliders[j] : colliders[i];
					Rigidbody aBody = bodies[a];
					Rigidbody bBody = bodies[b];
					if ((aBody || bBody) && aBody != bBody && Overlap(a, b, out _, out _) > -ContactOffset)
					{
						meeting.Add((a, b));
						Tell(a, b, s_Meeting.Contains((a, b)) ? "Stay" : "Enter");
					}
				}
			}
			//as in Unity, a collider that is disabled, deactivated or destroyed leaves without an Exit
			var live = new HashSet<Collider>(colliders);
			foreach ((Collider a, Collider b) in s_Meeting)
			{
				if (!meeting.Contains((a, b)) && live.Contains(a) && live.Contains(b))
				{
					Tell(a, b, "Exit");
				}
			}
			s_Meeting.Clear();
			s_Meeting.UnionWith(meeting);
		}

		//the smallest of the three overlaps, with each axis' overlap and the direction from b to a
		private static float Overlap(Collider a, Collider b, out Vector3 depth, out Vector3 side)
		{
			a.Bounds(out Vector3 aMin, out Vector3 aMax);
			b.Bounds(out Vector3 bMin, out Vector3 bMax);
			depth = new Vector3(Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x), Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y), Math.Min(aMax.z, bMax.z) - Math.Max(aMin.z, bMin.z));
			side = new Vector3(aMin.x + aMax.x < bMin.x + bMax.x ? -1 : 1, aMin.y + aMax.y < bMin.y + bMax.y ? -1 : 1, aMin.z + aMax.z < bMin.z + bMax.z ? -1 : 1);
			return Math.Min(depth.x, Math.Min(depth.y, depth.z));
		}

		private static void PushOut(Rigidbody body, Collider own, Collider other)
		{
			if (Overlap(own, other, out Vector3 depth, out Vector3 side) <= 0)
			{
				return;
			}
			own.Bounds(out Vector3 min, out Vector3 max);
			other.Bounds(out Vector3 otherMin, out Vector3 otherMax);
			float centerX = (min.x + max.x) / 2;
			float centerZ = (min.z + max.z) / 2;
			bool standsOver = centerX >= otherMin.x && centerX <= otherMax.x && centerZ >= otherMin.z && centerZ <= otherMax.z;
			if (!standsOver && depth.y <= EdgeGraze)
			{
				return;
			}
			Vector3 push = depth.x <= depth.z ? new Vector3(depth.x * side.x, 0, 0) : new Vector3(0, 0, depth.z * side.z);
			if (standsOver && depth.y <= Math.Min(depth.x, depth.z))
			{
				push = new Vector3(0, depth.y * side.y, 0);
			}
			body.transform.position += push;
			Vector3 v = body.velocity;
			body.velocity = new Vector3(v.x * push.x < 0 ? 0 : v.x, v.y * push.y < 0 ? 0 : v.y, v.z * push.z < 0 ? 0 : v.z);
		}

		//each message goes to the collider's own object and to its body's object
		private static void Tell(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach ((Collider receiver, Collider other) in new[] { (a, b), (b, a) })
			{
				object argument = trigger ? other : new Collision { collider = other };
				var objects = new List<GameObject> { receiver.gameObject };
				Rigidbody body = receiver.attachedRigidbody;
				if (body && body.gameObject != receiver.gameObject)
				{
					objects.Add(body.gameObject);
				}
				foreach (GameObject g in objects)
				{
					foreach (Component component in g.m_Components.ToArray())
					{
						// Disabled behaviours get no message here, whereas Unity also sends
						// collision and trigger messages to disabled MonoBehaviours on active
						// objects.
						if (component is MonoBehaviour behaviour && behaviour.isActiveAndEnabled)
						{
							EngineLoop.Send(behaviour, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
						}
					}
				}
			}
		}

		//skips triggers, as Unity does with "Queries Hit Triggers" turned off, and never hits a collider that holds the origin
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider collider in EngineLoop.Live<Collider>())
			{
				collider.Bounds(out Vector3 min, out Vector3 max);
				float enter = 0;
				float exit = float.PositiveInfinity;
				bool inside = true;
				foreach ((float o, float dir, float lo, float hi) in new[] { (origin.x, d.x, min.x, max.x), (origin.y, d.y, min.y, max.y), (origin.z, d.z, min.z, max.z) })
				{
					inside &= o >= lo && o <= hi;
					if (Math.Abs(dir) < 1E-06f)
					{
						exit = o < lo || o > hi ? -1 : exit;
					}
					else
					{
						float t1 = (lo - o) / dir;
						float t2 = (hi - o) / dir;
						enter = Math.Max(enter, Math.Min(t1, t2));
						exit = Math.Min(exit, Math.Max(t1, t2));
					}
				}
				if (!collider.isTrigger && !inside && enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hitInfo = new RaycastHit { collider = collider, distance = enter, point = origin + d * enter };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
