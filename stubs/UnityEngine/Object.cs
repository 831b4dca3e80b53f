// Stand-in for the Unity engine (UnityEngine.Object): a plain replacement of the engine's base object
// so the game's scripts can run outside Unity. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int instanceId = ++nextId;
		string objectName;
		internal bool destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }

		internal virtual string GetName() { return objectName; }

		internal virtual void SetName(string value) { objectName = value; }

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextId;
			return copy;
		}
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return instanceId; }

		public override string ToString() { return (name ?? "") + " (" + GetType().Name + ")"; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !(o == null); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return instanceId; }

		internal virtual void OnDestroyNow() { destroyed = true; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Host.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			obj.OnDestroyNow();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Host.Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Host.Clone(original);
			Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found;
			if (typeof(GameObject).IsAssignableFrom(type))
				found = Host.SceneObjects().Where(g => g.activeInHierarchy);
			else
				found = Host.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c));
			List<Object> list = found.ToList();
			Array result = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) result.SetValue(list[i], i);
			return (Object[])result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
