// Stand-in for the Unity engine (UnityEngine): an Animator that only keeps its current state and its time; every
// clip lasts one second, and a state's time keeps counting past 1 as in a looping state. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HumanBodyBones
	{
		RightFoot
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;

		public float normalizedTime { get; internal set; }

		public bool IsName(string name)
		{
			return name == m_Name;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public bool applyRootMotion;

		private AnimatorStateInfo m_State;
		private readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
		private List<(Transform bone, Quaternion rotation)> m_Pose;

		public void Play(string stateName)
		{
			m_State = new AnimatorStateInfo { m_Name = stateName };
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration)
		{
			Play(stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return m_State;
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		public void SetFloat(string name, float value)
		{
			m_Parameters[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			m_Parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			return m_Parameters.GetValueOrDefault(name);
		}

		//the descendant whose name ends with the bone's
		public Transform GetBoneTransform(HumanBodyBones humanBoneId)
		{
			return Find(transform, humanBoneId.ToString());
		}

		private static Transform Find(Transform parent, string boneName)
		{
			foreach (Transform child in parent)
			{
				Transform found = child.name.EndsWith(boneName) ? child : Find(child, boneName);
				if (found)
				{
					return found;
				}
			}
			return null;
		}

		//puts the bones back to the pose they had when it started, then plays on
		internal void Step()
		{
			if (m_Pose == null)
			{
				m_Pose = new List<(Transform, Quaternion)>();
				AddPose(transform);
			}
			foreach ((Transform bone, Quaternion rotation) in m_Pose)
			{
				bone.localRotation = rotation;
			}
			m_State.normalizedTime += Time.deltaTime * speed;
		}

		private void AddPose(Transform parent)
		{
			foreach (Transform child in parent)
			{
				m_Pose.Add((child, child.localRotation));
				AddPose(child);
			}
		}
	}
}
