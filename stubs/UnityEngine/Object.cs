// Stand-in for the Unity engine (not the engine itself): its object model of game objects,
// components and behaviours, with only the members that this project calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Copies a game object with copies of its components; they wake once all of them exist.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// Only GameObjects can be copied here, the copy keeps the source's name, and child
			// objects are not copied. Unity also copies other objects, appends " (Clone)" to the
			// copy's name and copies children.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			for (int i = 1; i < source.components.Count; i++)
			{
				copy.Attach(source.components[i].CopyFor(copy));
			}
			foreach (Component component in copy.components)
			{
				Engine.Wake(component);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		// The Transform is always the first component.
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public void SetActive(bool value)
		{
			// In this stub this only sets the flag, whereas in Unity activating or deactivating
			// also calls OnEnable or OnDisable.
			active = value;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Wake(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyFor(GameObject copy)
		{
			Component component = (Component)MemberwiseClone();
			component.gameObject = copy;
			return component;
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				// In this stub localPosition stays as it was, whereas Unity's parent setter keeps
				// the world position instead.
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class MonoBehaviour : Component
	{
		private class Invocation
		{
			public string methodName;
			public float next;
			public float repeatRate;
		}

		internal bool started = false;
		private List<Invocation> invocations = new List<Invocation>();

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Invocation invocation = new Invocation();
			invocation.methodName = methodName;
			invocation.next = Time.time + time;
			invocation.repeatRate = repeatRate;
			invocations.Add(invocation);
		}

		public void CancelInvoke(string methodName)
		{
			invocations.RemoveAll(delegate(Invocation invocation) { return invocation.methodName == methodName; });
		}

		internal void RunDueInvocations()
		{
			foreach (Invocation invocation in invocations.ToArray())
			{
				if (invocation.next <= Time.time && invocations.Contains(invocation))
				{
					invocation.next += invocation.repeatRate;
					Engine.Call(this, invocation.methodName);
				}
			}
		}

		internal override Component CopyFor(GameObject copy)
		{
			MonoBehaviour behaviour = (MonoBehaviour)base.CopyFor(copy);
			behaviour.started = false;
			behaviour.invocations = new List<Invocation>();
			return behaviour;
		}
	}
}
