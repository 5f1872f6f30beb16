/*
 * An empty component with no behaviour of its own.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public class PedestrianSpawner : MonoBehaviour
	{
	}
}
