// Stand-in for the Unity engine (UnityEngine.AI): an agent that walks straight to its destination on the ground
// plane, facing where it goes. Not Unity.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120;
		public float stoppingDistance;
		public float baseOffset;

		private Vector3 m_Destination;
		private bool m_HasPath;

		public bool isOnNavMesh => enabled;

		public float remainingDistance => m_HasPath ? Flat(m_Destination - transform.position).magnitude : 0;

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		private static Vector3 Flat(Vector3 v)
		{
			return new Vector3(v.x, 0, v.z);
		}

		internal void Step()
		{
			Vector3 way = Flat(m_Destination - transform.position);
			float distance = way.magnitude;
			if (m_HasPath && distance > stoppingDistance && speed > 0)
			{
				transform.rotation = Quaternion.LookRotation(way);
				transform.position += way / distance * System.Math.Min(speed * Time.deltaTime, distance - stoppingDistance);
			}
		}
	}
}
