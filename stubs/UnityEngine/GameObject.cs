// Stand-in for the Unity engine (UnityEngine.GameObject): objects in a hierarchy, their components,
// activation, and messages sent by method name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isAsset;
		bool activeFlag = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Host.buildingAsset;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			transform = t;
			Host.Register(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeFlag) return false;
				Transform p = transform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			Host.ChangeHierarchy(this, () => activeFlag = value);
		}

		internal void SetActiveRaw(bool value) { activeFlag = value; }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>Puts the object where the clip leaves it at the given time; clips hold no curves here.</summary>
		public void SampleAnimation(AnimationClip clip, float time) { }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (needed != null && !needed.IsAbstract && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			Host.SetSerializedDefaults(component);
			component.go = this;
			components.Add(component);
			if (activeInHierarchy) Host.Awaken(component);
			return component;
		}

		public Component AddComponent(string className)
		{
			Type type = Host.FindType(className);
			return type == null ? null : AddComponent(type);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

		internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
			{
				foreach (GameObject g in child.gameObject.SelfAndDescendants(includeInactive)) yield return g;
			}
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			if (!Host.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in SelfAndDescendants(false).ToList()) received |= Host.SendTo(g, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				// a path that does not start with '/' may start at any object, roots first
				foreach (GameObject root in Host.SceneObjects().Where(g => (g.transform.parent == null || !name.StartsWith("/")) && g.activeInHierarchy && g.name == parts[0]).OrderBy(g => g.transform.parent != null))
				{
					if (parts.Length == 1) return root;
					Transform found = root.transform.Find(parts[1]);
					if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
				}
				return null;
			}
			return Host.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}

		internal override void OnDestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToList()) child.gameObject.OnDestroyNow();
			bool wasActive = activeInHierarchy;
			foreach (Component c in components.ToList()) Host.DestroyComponent(c, wasActive);
			if (transform.parent != null) transform.parent.children.Remove(transform);
			destroyed = true;
			Host.Unregister(this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
