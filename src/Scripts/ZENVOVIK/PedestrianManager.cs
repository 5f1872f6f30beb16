/*
 * Registers a static manager in Awake, keeps a static kill counter, and picks a random scream clip
 * by visual type.
 */
using UnityEngine;

namespace ZENVOVIK
{
	public class PedestrianManager : MonoBehaviour
	{
		public static PedestrianManager PEDESTRIAN_MANAGER = null;
		public static int KILLED_PEOPLE_SINCE_LAST_RESTART = 0;

		[SerializeField] private AudioClip[] m_FemaleScreams;
		[SerializeField] private AudioClip[] m_MaleScreams;

		private void Awake()
		{
			PEDESTRIAN_MANAGER = this;
		}

		public AudioClip GetRandomScreamAudio(Pedestrian.cVisualType visualType)
		{
			AudioClip[] screams = m_MaleScreams;
			// The female and danceBarFemale types use female screams; every other type uses male
			// screams.
			if (visualType == Pedestrian.cVisualType.female || visualType == Pedestrian.cVisualType.danceBarFemale)
			{
				screams = m_FemaleScreams;
			}
			// The integer Random.Range excludes its maximum, so any index of the array can come
			// up.
			return screams[Random.Range(0, screams.Length)];
		}
	}
}
