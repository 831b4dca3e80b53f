// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): the scripts' base classes, with
// coroutines, Invoke and messages run by the stand-in's frame loop (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal override string GetName() { return go == null ? base.GetName() : go.name; }

		internal override void SetName(string value)
		{
			if (go == null) base.SetName(value);
			else go.name = value;
		}

		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }

		internal override void OnDestroyNow()
		{
			if (destroyed) return;
			if (this is Transform) { go.OnDestroyNow(); return; }
			Host.DestroyComponent(this, go.activeInHierarchy);
		}
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (awoken && go.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal void SetEnabledRaw(bool value) { enabledFlag = value; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal readonly List<Host.Invocation> invocations = new List<Host.Invocation>();
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return new Coroutine(this, routine, null) { done = true };
			}
			Coroutine coroutine = new Coroutine(this, routine, null);
			routines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Host.Invoke(this, methodName, value, out bool found) as IEnumerator;
			if (!found || routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine coroutine = StartCoroutine(routine);
			coroutine.methodName = methodName;
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.Where(c => c.root == routine).ToList()) c.Stop(); }

		public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.Where(c => c.methodName == methodName).ToList()) c.Stop(); }

		public void StopAllCoroutines() { foreach (Coroutine c in routines.ToList()) c.Stop(); }

		public void Invoke(string methodName, float time) { invocations.Add(new Host.Invocation(methodName, Time.time + time, -1f)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { invocations.Add(new Host.Invocation(methodName, Time.time + time, repeatRate)); }

		public void CancelInvoke() { invocations.Clear(); }

		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }
	}
}
