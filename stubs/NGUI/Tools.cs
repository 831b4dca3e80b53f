// Small replacement for the NGUI toolkit's layout and helpers (UIGrid, UITable, NGUITools, NGUIMath,
// NGUIDebug, Localization, UILocalize, TypewriterEffect): a grid places its children, the localization keeps
// the texts of the current language, a typewriter shows its label's text a few characters at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;
	public OnReposition onReposition;
	bool mStarted;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	/// <summary>Places the children in rows (or columns) of cells, in order, or by name when sorted.</summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> children = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf).ToList();
		if (sorted) children = children.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
		int x = 0;
		int y = 0;
		foreach (Transform t in children)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (onReposition != null) onReposition();
	}
}

public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }
	public delegate void OnReposition();

	public int columns;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;
	public OnReposition onReposition;
	bool mStarted;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	/// <summary>Stacks the children by the size of their widgets, in columns when set.</summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}
		List<Transform> children = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf).ToList();
		if (sorted) children = children.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
		float x = 0f;
		float y = 0f;
		float rowHeight = 0f;
		int column = 0;
		foreach (Transform t in children)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			t.localPosition = new Vector3(x + padding.x, direction == Direction.Down ? -(y + padding.y) : y + padding.y, t.localPosition.z);
			rowHeight = Mathf.Max(rowHeight, b.size.y + padding.y * 2f);
			x += b.size.x + padding.x * 2f;
			if (columns > 0 && ++column >= columns || columns == 0)
			{
				column = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
		if (onReposition != null) onReposition();
	}
}

public static class NGUITools
{
	/// <summary>Shows or hides the object; shown, it also shows its children when none of them is shown.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf) return;
		}
		foreach (Transform child in t) Activate(child);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform) child.gameObject.SetActive(state);
	}

	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Attach(parent, go);
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
	}

	public static T FindInParents<T>(GameObject go) where T : Component { return go == null ? null : go.GetComponentInParent<T>(); }

	public static string GetHierarchy(GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	public static void Broadcast(string funcName, object param = null)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>()) go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUIMath
{
	/// <summary>The bounds of the widgets under the object, in the object's own space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root) { return CalculateRelativeWidgetBounds(root, root); }

	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, 0f);
		foreach (UIWidget w in widgets)
		{
			Vector3 p = root.InverseTransformPoint(w.transform.position);
			Vector2 offset = PivotOffset(w.pivot);
			float left = p.x - offset.x * w.width;
			float bottom = p.y - offset.y * w.height;
			min = new Vector3(Mathf.Min(min.x, left), Mathf.Min(min.y, bottom), 0f);
			max = new Vector3(Mathf.Max(max.x, left + w.width), Mathf.Max(max.y, bottom + w.height), 0f);
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	public static Vector2 PivotOffset(UIWidget.Pivot pv)
	{
		float x = pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.BottomLeft ? 0f
			: pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight ? 1f : 0.5f;
		float y = pv == UIWidget.Pivot.BottomLeft || pv == UIWidget.Pivot.Bottom || pv == UIWidget.Pivot.BottomRight ? 0f
			: pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight ? 1f : 0.5f;
		return new Vector2(x, y);
	}
}

public static class NGUIDebug
{
	public static void Log(string text) { Debug.Log(text); }
}

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "English";
	public TextAsset[] languages;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage;

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			TextAsset asset = languages == null ? null : languages.FirstOrDefault(l => l != null && l.name == value);
			if (asset == null) asset = Resources.Load(value, typeof(TextAsset)) as TextAsset;
			mLanguage = value;
			mDictionary = asset == null ? new Dictionary<string, string>() : Parse(asset.text);
			PlayerPrefs.SetString("Language", value);
			NGUITools.Broadcast("OnLocalize", this);
		}
	}

	void Awake()
	{
		if (mInstance == null || mInstance == this)
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
			currentLanguage = PlayerPrefs.GetString("Language", startingLanguage);
		}
		else Destroy(gameObject);
	}

	/// <summary>Reads "key = value" lines; "//" starts a comment line and "\n" is a line break.</summary>
	static Dictionary<string, string> Parse(string text)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string line in text.Split('\n'))
		{
			if (line.TrimStart().StartsWith("//")) continue;
			int split = line.IndexOf('=');
			if (split <= 0) continue;
			dict[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}

	public string Get(string key) { return key != null && mDictionary.TryGetValue(key, out string value) ? value : key; }
}

public class UILocalize : MonoBehaviour
{
	public string key;

	void Start() { Localize(); }

	public void Localize() { OnLocalize(Localization.instance); }

	void OnLocalize(Localization loc)
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = loc.Get(key);
	}
}

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	UILabel mLabel;
	public string mText;
	float mOffset;

	void Update()
	{
		if (mLabel == null)
		{
			mLabel = GetComponent<UILabel>();
			mText = mLabel.text;
			mLabel.text = string.Empty;
		}
		mOffset += charsPerSecond * Time.deltaTime;
		int shown = Mathf.Min(mText.Length, Mathf.FloorToInt(mOffset));
		mLabel.text = mText.Substring(0, shown);
		if (shown >= mText.Length) Destroy(this);
	}
}
