// Stand-in for the Unity engine's player loop: the host side that Player and the tests drive. It keeps
// the scene's objects, runs frames (Start, Update, Invoke, coroutines, LateUpdate, destroys, level loads)
// on its own clock, and calls the scripts' methods by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class Invocation
		{
			public readonly string method;
			public float time;
			public readonly float repeat;

			public Invocation(string method, float time, float repeat)
			{
				this.method = method;
				this.time = time;
				this.repeat = repeat;
			}
		}

		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<Task> pendingRequests = new List<Task>();
		static string pendingLevel;
		static bool pendingAdditive;
		static AsyncOperation pendingOperation;
		static bool inFrame;
		internal static bool buildingAsset;

		/// <summary>Seconds of game time that one frame advances.</summary>
		public static float DeltaTime = 1f / 30f;

		/// <summary>Every level that the game asked to load, in order.</summary>
		public static readonly List<string> LevelsLoaded = new List<string>();

		/// <summary>Called with a level's name after its objects were cleared, to make that level's objects.</summary>
		public static Action<string> BuildScene;

		/// <summary>Every address that the game asked the device to open (Application.OpenURL).</summary>
		public static readonly List<string> UrlsOpened = new List<string>();

		/// <summary>Every movie that the game played full screen (Handheld.PlayFullScreenMovie).</summary>
		public static readonly List<string> MoviesPlayed = new List<string>();

		/// <summary>The fingers on the screen this frame, as Input reports them (the host puts a finger down).</summary>
		public static readonly List<Touch> Touches = new List<Touch>();

		/// <summary>Where Debug writes; null keeps the log only in Logs.</summary>
		public static TextWriter LogOutput;

		/// <summary>Every line that Debug logged since the last Reset.</summary>
		public static readonly List<string> Logs = new List<string>();

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Unregister(GameObject go) { objects.Remove(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();
		}

		/// <summary>Makes an object that is an asset (a prefab), not a part of the scene: its scripts don't run.</summary>
		public static GameObject CreatePrefab(string name)
		{
			buildingAsset = true;
			try
			{
				return new GameObject(name);
			}
			finally
			{
				buildingAsset = false;
			}
		}

		/// <summary>Makes an asset loadable by Resources.Load(path).</summary>
		public static void AddResource(string path, Object asset) { resources[path] = asset; }

		static readonly Dictionary<string, Dictionary<string, Object>> bundleAssets = new Dictionary<string, Dictionary<string, Object>>();

		/// <summary>Puts an asset into the bundle that the address serves (the server's files hold no assets here).</summary>
		public static void AddBundleAsset(string url, string assetName, Object asset)
		{
			lock (bundleAssets)
			{
				if (!bundleAssets.ContainsKey(url)) bundleAssets[url] = new Dictionary<string, Object>();
				bundleAssets[url][assetName] = asset;
			}
		}

		/// <summary>The bundle downloaded from the address, holding what the host put into it.</summary>
		internal static AssetBundle MakeBundle(string url)
		{
			AssetBundle bundle = new AssetBundle { name = url };
			lock (bundleAssets)
			{
				if (bundleAssets.TryGetValue(url, out Dictionary<string, Object> assets)) foreach (KeyValuePair<string, Object> a in assets) bundle.Add(a.Key, a.Value);
			}
			return bundle;
		}

		/// <summary>Makes every file of a Resources folder loadable by its path without extension, as a TextAsset.</summary>
		public static void AddResourcesFolder(string folder)
		{
			foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
			{
				string path = Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace('\\', '/');
				AddResource(path, new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) });
			}
		}

		internal static Object GetResource(string path)
		{
			return resources.TryGetValue(path, out Object asset) ? asset : null;
		}

		/// <summary>Clears every object, stored value, resource, log and the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) go.OnDestroyNow();
			objects.Clear();
			pendingDestroys.Clear();
			resources.Clear();
			lock (bundleAssets) bundleAssets.Clear();
			pendingRequests.Clear();
			LevelsLoaded.Clear();
			Logs.Clear();
			UrlsOpened.Clear();
			MoviesPlayed.Clear();
			Touches.Clear();
			Screen.width = 640;
			Screen.height = 960;
			pendingLevel = null;
			BuildScene = null;
			PlayerPrefs.DeleteAll();
			Caching.Clear();
			Time.Reset();
			Application.loadedLevelName = string.Empty;
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			WaitForRequests();
			inFrame = true;
			try
			{
				Time.Advance(DeltaTime);
				List<MonoBehaviour> running = Behaviours();
				foreach (MonoBehaviour b in running.Where(b => !b.started))
				{
					if (!Runs(b)) continue;
					b.started = true;
					Call(b, "Start");
				}
				foreach (MonoBehaviour b in running.Where(b => b.started)) if (Runs(b)) Call(b, "Update");
				foreach (MonoBehaviour b in Behaviours(true)) RunInvocations(b);
				foreach (MonoBehaviour b in Behaviours(true)) foreach (Coroutine c in b.routines.ToList()) if (!b.destroyed && b.go.activeInHierarchy) c.Step();
				foreach (MonoBehaviour b in running.Where(b => b.started)) if (Runs(b)) Call(b, "LateUpdate");
				foreach (MonoBehaviour b in Behaviours(true)) foreach (Coroutine c in b.routines.ToList()) if (!b.destroyed && b.go.activeInHierarchy) c.Step(true);
				foreach (KeyValuePair<Object, float> d in pendingDestroys.ToList())
				{
					if (d.Value > Time.time) continue;
					pendingDestroys.Remove(d);
					d.Key.OnDestroyNow();
				}
			}
			finally
			{
				inFrame = false;
			}
			if (pendingLevel != null) LoadPendingLevel();
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>Runs frames until the condition holds; false when it did not within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours(bool includeDisabled = false)
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.awoken && (includeDisabled || b.enabled)).ToList();
		}

		static void RunInvocations(MonoBehaviour b)
		{
			foreach (Invocation i in b.invocations.ToList())
			{
				if (i.time > Time.time || b.destroyed || !b.go.activeInHierarchy) continue;
				if (i.repeat > 0f) i.time += i.repeat;
				else b.invocations.Remove(i);
				Call(b, i.method);
			}
		}

		static void WaitForRequests()
		{
			Task[] tasks;
			lock (pendingRequests)
			{
				tasks = pendingRequests.ToArray();
				pendingRequests.Clear();
			}
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(30));
		}

		internal static void ScheduleDestroy(Object obj, float at)
		{
			if (!pendingDestroys.Any(d => ReferenceEquals(d.Key, obj))) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, at));
		}

		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			LevelsLoaded.Add(name);
			pendingLevel = name;
			pendingAdditive = additive;
			pendingOperation = new AsyncOperation();
			AsyncOperation operation = pendingOperation;
			if (!inFrame) LoadPendingLevel();
			return operation;
		}

		internal static bool IsLoadingLevel { get { return pendingLevel != null; } }

		static void LoadPendingLevel()
		{
			string name = pendingLevel;
			AsyncOperation operation = pendingOperation;
			pendingLevel = null;
			if (!pendingAdditive)
			{
				foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) go.OnDestroyNow();
				Application.loadedLevelName = name;
			}
			BuildScene?.Invoke(name);
			operation.isDone = true;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				if (type != null) return type;
			}
			return null;
		}

		/// <summary>Runs what changes the hierarchy, then calls Awake, OnEnable and OnDisable on what it shows and hides.</summary>
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			List<GameObject> tree = root.SelfAndDescendants(true).ToList();
			Dictionary<GameObject, bool> before = tree.ToDictionary(g => g, g => g.activeInHierarchy);
			change();
			foreach (GameObject g in tree)
			{
				bool now = g.activeInHierarchy;
				if (now == before[g]) continue;
				foreach (Component c in g.components.ToList())
				{
					if (now) Awaken(c);
					else Deactivate(c);
				}
			}
		}

		internal static void Awaken(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy) Call(c, "OnEnable");
		}

		static void Deactivate(Component c)
		{
			if (c is MonoBehaviour m) m.StopAllCoroutines();
			if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
		}

		internal static void DestroyComponent(Component c, bool wasActive)
		{
			if (c.destroyed) return;
			if (wasActive) Deactivate(c);
			if (c is MonoBehaviour m)
			{
				m.StopAllCoroutines();
				m.CancelInvoke();
			}
			if (c.awoken) Call(c, "OnDestroy");
			c.go.components.Remove(c);
			c.destroyed = true;
		}

		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				MethodInfo[] declared = t.GetMethods(AllInstance).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
				if (declared.Length > 0)
				{
					found = declared;
					break;
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a method by name, as Unity calls its messages; a coroutine method is started.</summary>
		internal static object Invoke(Component target, string name, object value, out bool found)
		{
			MethodInfo[] methods = FindMethods(target.GetType(), name);
			found = methods.Length > 0;
			if (!found) return null;
			MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				?? methods.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? methods[0];
			object[] args = new object[method.GetParameters().Length];
			if (args.Length == 1)
			{
				Type parameterType = method.GetParameters()[0].ParameterType;
				args[0] = value ?? (parameterType.IsValueType ? Activator.CreateInstance(parameterType) : null);
			}
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Call(Component target, string name)
		{
			object result = Invoke(target, name, null, out bool _);
			if (result is IEnumerator routine && target is MonoBehaviour mono && !target.destroyed) mono.StartCoroutine(routine);
		}

		internal static bool SendTo(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (MonoBehaviour target in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (target.destroyed) continue;
				object result = Invoke(target, name, value, out bool found);
				received |= found;
				if (result is IEnumerator routine && go.activeInHierarchy) target.StartCoroutine(routine);
			}
			return received;
		}

		/// <summary>Instantiate: copies an object, or a GameObject with its children and components.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.ShallowCopy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			if (copy.activeInHierarchy)
			{
				foreach (GameObject g in copy.SelfAndDescendants(false).ToList())
				{
					foreach (Component c in g.components.ToList()) Awaken(c);
				}
			}
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.SetActiveRaw(source.activeSelf);
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component component = (Component)Activator.CreateInstance(c.GetType(), true);
				component.go = copy;
				copy.components.Add(component);
				if (c is Behaviour from) ((Behaviour)component).SetEnabledRaw(from.enabled);
				map[c] = component;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(AllInstance))
				{
					if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
					field.SetValue(to, Remap(field.GetValue(from), map));
				}
			}
		}

		/// <summary>As the engine's serializer leaves a new script: serialized strings empty, arrays and lists empty, never null.</summary>
		internal static void SetSerializedDefaults(Component component)
		{
			for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(AllInstance))
				{
					if (field.IsInitOnly || (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || (field.Attributes & FieldAttributes.NotSerialized) != 0 || field.GetValue(component) != null) continue;
					Type type = field.FieldType;
					if (type == typeof(string)) field.SetValue(component, string.Empty);
					else if (type.IsArray && type.GetArrayRank() == 1) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
					else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(component, Activator.CreateInstance(type));
				}
			}
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsSerializable)
			{
				// a serializable plain class is copied by value, as the engine serializes it
				object copy = memberwiseClone.Invoke(value, null);
				foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsInitOnly) field.SetValue(copy, Remap(field.GetValue(value), map));
				}
				return copy;
			}
			return value;
		}

		internal static void WriteLog(string kind, object message)
		{
			string line = kind + ": " + message;
			lock (Logs) Logs.Add(line);
			LogOutput?.WriteLine(line);
		}
	}
}
