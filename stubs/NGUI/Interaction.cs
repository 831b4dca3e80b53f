// Small replacement for the NGUI toolkit's input side (UICamera, UIEventListener, UIButtonColor, UIButton,
// UIInput, UISlider, UIScrollBar, UIDraggablePanel, UIDraggableCamera, UIDragCamera, UIDragPanelContents,
// UICenterOnChild, SpringPanel, SpringPosition). Events reach objects as NGUI sends them: by message name
// ("OnClick", "OnPress", ...) through UICamera.Notify.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 delta;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;
	public static GameObject genericEventHandler;

	public bool useTouch = true;
	public bool useMouse = true;

	/// <summary>Sends an NGUI event to the object, as a touch on it does.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go) genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	protected Color mColor = Color.white;
	protected bool mStarted;

	public Color defaultColor
	{
		get { Start(); return mColor; }
		set { Start(); mColor = value; }
	}

	protected void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) mColor = widget.color;
	}

	protected void SetColor(Color color)
	{
		UIWidget widget = tweenTarget == null ? null : tweenTarget.GetComponent<UIWidget>();
		if (widget != null) widget.color = color;
	}

	public virtual void OnHover(bool isOver) { if (enabled) { Start(); SetColor(isOver ? hover : mColor); } }

	public virtual void OnPress(bool isPressed) { if (enabled) { Start(); SetColor(isPressed ? pressed : mColor); } }
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public Color disabledColor = Color.grey;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col != null && col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col == null || col.enabled == value) return;
			col.enabled = value;
			UpdateColor(value, false);
		}
	}

	public Collider collider { get { return GetComponent<Collider>(); } }

	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		Start();
		SetColor(shouldBeEnabled ? defaultColor : disabledColor);
	}

	public override void OnHover(bool isOver) { if (isEnabled) base.OnHover(isOver); }

	public override void OnPress(bool isPressed) { if (isEnabled) base.OnPress(isPressed); }

	void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public int maxChars;
	public string defaultText = string.Empty;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mValue = string.Empty;

	public string value
	{
		get { return mValue; }
		set
		{
			string text = value ?? string.Empty;
			if (maxChars > 0 && text.Length > maxChars) text = text.Substring(0, maxChars);
			if (mValue == text) return;
			mValue = text;
			if (label != null) label.text = string.IsNullOrEmpty(text) ? defaultText : text;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	public bool isSelected
	{
		get { return UICamera.selectedObject == gameObject; }
		set { UICamera.selectedObject = value ? gameObject : (UICamera.selectedObject == gameObject ? null : UICamera.selectedObject); }
	}
}

public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public static UISlider current;

	public Transform foreground;
	public Direction direction;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (Mathf.Approximately(mValue, v)) return;
			mValue = v;
			ForceUpdate();
			current = this;
			EventDelegate.Execute(onChange);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
			current = null;
		}
	}

	/// <summary>Shows the value on the foreground: a filled sprite's fill, else the foreground's scale.</summary>
	public void ForceUpdate()
	{
		if (foreground == null) return;
		UISprite sprite = foreground.GetComponent<UISprite>();
		if (sprite != null && sprite.type == UISprite.Type.Filled) sprite.fillAmount = mValue;
		else
		{
			Vector3 scale = foreground.localScale;
			if (direction == Direction.Horizontal) scale.x = mValue;
			else scale.y = mValue;
			foreground.localScale = scale;
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public Vector3 scale = Vector3.one;
	public OnDragFinished onDragFinished;
	public Vector3 currentMomentum = Vector3.zero;
	public float momentumAmount = 35f;
	public Vector2 dragStartOffset = Vector2.zero;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>Moves the panel's contents: the panel moves one way and its clip area the other.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector4 clip = p.clipRange;
			clip.x -= relative.x;
			clip.y -= relative.y;
			p.clipRange = clip;
		}
	}

	public void DisableSpring()
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null) spring.enabled = false;
	}

	public void Press(bool pressed)
	{
		if (!pressed && onDragFinished != null) onDragFinished();
	}

	/// <summary>Moves the contents by the touch's movement, on the axes that scale allows.</summary>
	public void Drag()
	{
		Vector2 delta = UICamera.currentTouch.delta;
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
	}
}

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;

	public Camera camera { get { return GetComponent<Camera>(); } }

	public void Press(bool isPressed) { }

	public void Drag(Vector2 delta)
	{
		transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
	}
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	void OnPress(bool isPressed) { if (enabled && draggableCamera != null) draggableCamera.Press(isPressed); }

	void OnDrag(Vector2 delta) { if (enabled && draggableCamera != null) draggableCamera.Drag(delta); }
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void OnPress(bool pressed) { if (enabled && draggablePanel != null) draggablePanel.Press(pressed); }

	void OnDrag(Vector2 delta) { if (enabled && draggablePanel != null) draggablePanel.Drag(); }
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public GameObject mCenteredObject;
	protected UIDraggablePanel mDrag;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable() { Recenter(); }

	protected virtual void OnDragFinished() { if (enabled) Recenter(); }

	Vector3 PanelCenter()
	{
		if (mDrag == null)
		{
			mDrag = GetComponentInParent<UIDraggablePanel>();
			if (mDrag != null) mDrag.onDragFinished = OnDragFinished;
		}
		if (mDrag == null) return transform.position;
		Vector4 clip = mDrag.panel == null ? Vector4.zero : mDrag.panel.clipRange;
		return mDrag.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
	}

	/// <summary>The active child nearest to the panel's center, offset by the panel's momentum (which it uses up).</summary>
	protected virtual Transform DetermineClosestChild()
	{
		Vector3 center = PanelCenter();
		if (mDrag != null)
		{
			center -= mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f);
			mDrag.currentMomentum = Vector3.zero;
		}
		Transform closest = null;
		float min = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy) continue;
			float distance = Vector3.SqrMagnitude(child.position - center);
			if (distance < min)
			{
				min = distance;
				closest = child;
			}
		}
		return closest;
	}

	public void Recenter()
	{
		PanelCenter(); // finds the draggable panel first, as NGUI does
		Transform closest = DetermineClosestChild();
		if (closest != null) CenterOn(closest);
	}

	/// <summary>Springs the panel so that the target stands at its center.</summary>
	public void CenterOn(Transform target)
	{
		Vector3 center = PanelCenter();
		mCenteredObject = target.gameObject;
		if (mDrag != null)
		{
			Vector3 offset = mDrag.transform.InverseTransformPoint(target.position) - mDrag.transform.InverseTransformPoint(center);
			offset.z = 0f;
			SpringPanel.Begin(mDrag.gameObject, mDrag.transform.localPosition - offset, springStrength).onFinished = onFinished;
		}
		else if (onFinished != null) onFinished();
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Pow(0.5f, strength * delta * 10f));
		if ((after - target).magnitude < 0.01f) after = target;
		UIDraggablePanel dragPanel = GetComponent<UIDraggablePanel>();
		if (dragPanel != null) dragPanel.MoveRelative(after - before);
		else transform.localPosition = after;
		if (after == target)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null) spring = go.AddComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		spring.onFinished = null;
		spring.enabled = true;
		return spring;
	}
}

public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;
	public bool ignoreTimeScale;
	public OnFinished onFinished;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		Vector3 current = worldSpace ? transform.position : transform.localPosition;
		Vector3 next = Vector3.Lerp(current, target, 1f - Mathf.Pow(0.5f, strength * delta * 10f));
		if ((next - target).magnitude < 0.01f) next = target;
		if (worldSpace) transform.position = next;
		else transform.localPosition = next;
		if (next == target)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition spring = go.GetComponent<SpringPosition>();
		if (spring == null) spring = go.AddComponent<SpringPosition>();
		spring.target = pos;
		spring.strength = strength;
		spring.onFinished = null;
		spring.enabled = true;
		return spring;
	}
}
