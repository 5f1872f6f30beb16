// Stand-in for the Unity engine (UnityEngine): the object model, only what the game's code calls. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public class Object
	{
		private static int s_NextId;
		internal readonly int m_Id = ++s_NextId;
		internal bool m_Destroyed;

		public virtual string name { get; set; }

		//copies the whole hierarchy of the original, pointing references inside it at the copies
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, null, copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component component && !(component is Transform))
				{
					CopyFields(component, (Component)pair.Value, copies);
				}
			}
			EngineLoop.Awake(copy);
			return (T)copies[original];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0.0f)
		{
			// With no delay the object is gone at once, so == null is true right after the call,
			// whereas Unity destroys it at the end of the frame.
			if (t > 0)
			{
				EngineLoop.Schedule(t, null, () => Destroy(obj));
			}
			else if (obj is GameObject g)
			{
				g.transform.SetParentKeepingLocal(null);
				g.MarkDestroyed();
			}
			else if (obj is Component c)
			{
				c.gameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
		}

		private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			// The root copy keeps the source's name unchanged, where Unity appends (Clone) to the
			// name of the root it instantiates.
			var copy = new GameObject(source.name) { tag = source.tag, m_ActiveSelf = source.m_ActiveSelf };
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.SetParentKeepingLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.m_Components)
			{
				if (!(component is Transform))
				{
					var added = (Component)Activator.CreateInstance(component.GetType(), true);
					added.gameObject = copy;
					copy.m_Components.Add(added);
					copies[component] = added;
				}
			}
			foreach (Transform child in source.transform)
			{
				CopyHierarchy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		//what Unity serializes: the engine's own state, public fields and [SerializeField] ones
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (type.Assembly == typeof(Object).Assembly || field.IsPublic || field.IsDefined(typeof(SerializeField)))
					{
						object value = field.GetValue(from);
						if (value is Object reference && copies.TryGetValue(reference, out Object inCopy))
						{
							value = inCopy;
						}
						// Values that are not Objects, such as a List or an array, are assigned by
						// reference, so original and copy share them, where Unity gives the copy
						// its own copy of each serialized field.
						field.SetValue(to, value);
					}
				}
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aGone = a is null || a.m_Destroyed;
			bool bGone = b is null || b.m_Destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override string ToString()
		{
			// Gives only the name, where Unity's Object.ToString adds the type in parentheses, as
			// in Cube (UnityEngine.GameObject).
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsPrefab;

		public string tag = "Untagged";

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			m_Components.Add(transform);
			EngineLoop.s_Objects.Add(this);
		}

		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy => m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		//prefabs and what is destroyed get no messages, no physics and are not found
		internal bool inScene
		{
			get
			{
				Transform root = transform;
				while (root.parent != null)
				{
					root = root.parent;
				}
				return !m_Destroyed && !root.gameObject.m_IsPrefab;
			}
		}

		public void SetActive(bool value)
		{
			m_ActiveSelf = value;
			EngineLoop.Awake(this);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			m_Components.Add(component);
			EngineLoop.Awake(this);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in m_Components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag just finds nothing and gives null here, where Unity throws a
			// UnityException.
			foreach (GameObject g in EngineLoop.s_Objects)
			{
				if (g.inScene && g.activeInHierarchy && g.tag == tag)
				{
					return g;
				}
			}
			return null;
		}

		internal void MarkDestroyed()
		{
			m_Destroyed = true;
			EngineLoop.s_Objects.Remove(this);
			foreach (Component component in m_Components)
			{
				component.m_Destroyed = true;
			}
			foreach (Transform child in transform)
			{
				child.gameObject.MarkDestroyed();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		//whether the frame loop and the physics take it into account
		internal virtual bool on => true;

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		internal override bool on => enabled;

		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			EngineLoop.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.Schedule(time, this, () => EngineLoop.Send(this, methodName, null));
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform m_Parent;
		private readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			// Parent scale is ignored in both directions, unlike Unity, whose world position
			// scales localPosition by the parents' lossyScale; a child at localPosition (1, 0, 0)
			// under a parent scaled 2 is 1 unit away here, 2 in Unity.
			get => m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
			set => localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
		}

		public Quaternion rotation
		{
			get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
			set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}

		//keeps the world position and rotation, as in Unity
		public Transform parent
		{
			get => m_Parent;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				SetParentKeepingLocal(value);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		internal void SetParentKeepingLocal(Transform value)
		{
			m_Parent?.m_Children.Remove(this);
			m_Parent = value;
			m_Parent?.m_Children.Add(this);
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
