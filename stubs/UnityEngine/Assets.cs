// Stand-in for the Unity engine's assets and built-in components (textures, sprites, materials, meshes,
// audio, text and bundles; renderers, colliders, camera, animation, particles, physics, IMGUI, attributes):
// plain holders of what the scripts set and read. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? null : texture.name };
		}
	}

	public class Shader : Object
	{
		Shader() { }
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 3000;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
		public Color[] colors { get; set; }
		public Color32[] colors32 { get; set; }
		public Vector3[] normals { get; set; }
		public void Clear() { vertices = null; uv = null; triangles = null; colors = null; }
		public void RecalculateBounds() { }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; set; } = string.Empty;
	}

	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Puts an asset into the bundle (the host's part: bundles hold no files here).</summary>
		public void Add(string assetName, Object asset) { assets[assetName] = asset; }

		public Object Load(string assetName) { return assets.TryGetValue(assetName, out Object asset) ? asset : null; }
		public Object Load(string assetName, Type type) { Object asset = Load(assetName); return type.IsInstanceOfType(asset) ? asset : null; }
		public AssetBundleRequest LoadAsync(string assetName, Type type) { return new AssetBundleRequest(Load(assetName, type)); }
		public Object[] LoadAll() { return assets.Values.ToArray(); }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset) { this.asset = asset; isDone = true; }
		public Object asset { get; private set; }
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip) { this.clip = clip; }
		public AnimationClip clip { get; private set; }
		public float length { get { return clip.length; } }
		public float time { get; set; }
		public float speed { get; set; } = 1f;

		public static implicit operator bool(AnimationState state) { return state != null; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip defaultClip;
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
		string playingName;
		float playingUntil;

		public bool isPlaying { get { return playingName != null && Time.time < playingUntil; } }

		public AnimationState this[string name]
		{
			get { AnimationClip c = GetClip(name); return c == null ? null : new AnimationState(c); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips.RemoveAll(c => c.name == newName);
			clips.Add(clip);
		}

		public AnimationClip GetClip(string name)
		{
			return clips.FirstOrDefault(c => c.name == name) ?? (defaultClip != null && defaultClip.name == name ? defaultClip : null);
		}

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }

		public bool Play(string animation)
		{
			AnimationClip c = GetClip(animation);
			if (c == null) return false;
			playingName = animation;
			playingUntil = Time.time + c.length;
			return true;
		}

		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public void Stop() { playingName = null; }
		public bool IsPlaying(string name) { return isPlaying && playingName == name; }
		public IEnumerator GetEnumerator() { return clips.Select(c => new AnimationState(c)).GetEnumerator(); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public string sortingLayerName { get; set; }
		public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		[field: SerializeField] public Sprite sprite { get; set; }
		[field: SerializeField] public Color color { get; set; } = Color.white;
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Collider : Component
	{
		[field: SerializeField] public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public sealed class BoxCollider : Collider
	{
		[field: SerializeField] public Vector3 center { get; set; }
		[field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera") ?? Object.FindObjectOfType<Camera>(); } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}

	public sealed class ParticleSystem : Component
	{
		bool playing;
		public Renderer renderer { get { return GetComponent<Renderer>() ?? gameObject.AddComponent<ParticleSystemRenderer>(); } }
		public bool isPlaying { get { return playing; } }
		[field: SerializeField] public float duration { get; set; } = 1f;
		[field: SerializeField] public Color startColor { get; set; } = Color.white;
		public void Play() { playing = true; }
		public void Clear() { }
	}

	public sealed class ParticleSystemRenderer : Renderer { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest of the active boxes in the mask's layers that the ray meets within the distance
		/// (boxes placed by their transforms' positions and scales).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 middle = box.transform.TransformPoint(box.center) - ray.origin;
				Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
				float[] m = { middle.x, middle.y, middle.z }, h = { Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z) };
				float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float near = 0f, far = nearest;
				for (int axis = 0; axis < 3; axis++)
				{
					if (d[axis] == 0f)
					{
						if (Mathf.Abs(m[axis]) > h[axis]) far = -1f;
						continue;
					}
					float t1 = (m[axis] - h[axis]) / d[axis], t2 = (m[axis] + h[axis]) / d[axis];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near > far || (hitInfo.collider != null && near >= nearest)) continue;
				nearest = near;
				hitInfo.collider = box;
			}
			return hitInfo.collider != null;
		}
	}

	public class GUIContent
	{
		public GUIContent(string text) { this.text = text; }
		public string text { get; set; }
	}

	public static class GUI
	{
		public static string TextArea(Rect position, string text) { return text; }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static bool Button(string text, params object[] options) { return false; }
	}

	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
}
