using UnityEngine;
/**
 * @brief
 *
 * Cameraの描画領域に合わせてUIPanelを拡縮する
 * アスペクトに基づいた位置が欲しいわけじゃないので、必要なら直して下さい
 * UIPanelはLinearのBottomで拡縮して、Locationは常に下
 * Scale ModeはFixed Absolute (on Mobile)にしておいてください
 *
 *
 */

/// <summary>
/// for NGUI
///
/// Cameraの描画領域に合わせて
/// Panelの拡縮をする
///
/// Locationが常に下になる設定なので、うまく合わない時は調整してください
/// Scale Modeは、Fixed Absolute (on Mobile)で使用
/// 
/// @date  2012/9/14
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UIPanel))]
public class UIPanelClippingAnchor : MonoBehaviour
{
	
	public UIPanel uiPanel;
	public UIRoot uiRoot;
	public bool updateNow = false;
	private float prevActiveHeight;
	
	public UIAnchor.Side side = UIAnchor.Side.Center;
	public Vector2 pos = Vector2.zero;
	public Vector2 size = Vector2.zero;
	public float currentActiveHeight = 960;
	public bool autoScale = true;
	
	/* for inner proc */
	private UIAnchor.Side prevSide = UIAnchor.Side.Center;
	private Vector2 lastPos = Vector2.zero;
	private Vector2 lastSize = Vector2.zero;
	
	/// <summary>
	/// initialize
	/// </summary>
	void Start()
	{
		prevSide = side;
		prevActiveHeight = currentActiveHeight;
	}
	
	/// <summary>
	/// update
	/// </summary>
	void Update ()
	{
		updateNow = false;
		updateSide();
	}

	/// <summary>
	/// update side
	/// </summary>
	private void updateSide()
	{
		if (uiPanel == null) {
			return;
		}

		if (prevSide != side) {
			onSideChanged ();
		}
		
		if (currentActiveHeight != getCameraSize().y) {
			onActiveHeightChanged();
		}
		
		if (lastPos == pos && lastSize == size) {
			return;
		}
		
		lastPos = pos;
		lastSize = size;
		
		Vector4 clip = new Vector4 (pos.x, pos.y, size.x, size.y);
		
		if (isContainLeft (side)) {
			clip.x = pos.x + size.x / 2;
		}
		
		if (isContainRight (side)) {
			clip.x = pos.x - size.x / 2;
		}
		
		if (isContainTop (side)) {
			clip.y = pos.y - size.y / 2;
		}
		
		if (isContainBottom (side)) {
			clip.y = pos.y + size.y / 2;
		}
		
		uiPanel.clipRange = clip;
	}
	
	/// <summary>
	/// on active height changed
	/// </summary>
	private void onActiveHeightChanged ()
	{
		Vector2 cameraSize = getCameraSize ();
		prevActiveHeight = currentActiveHeight;
		currentActiveHeight = cameraSize.y;
		
		doRePosition ();
		doReScale ();
	}
	
	/// <summary>
	/// on side changed
	/// set new (pos.x,pos.y)
	/// </summary>
	private void onSideChanged ()
	{
		Vector2 cameraSize = getCameraSize ();
		
		if (isContainTop (prevSide) && isContainBottom (side)) {
			pos.y *= -1;
		}
		
		if (isContainBottom (prevSide) && isContainTop (side)) {
			pos.y *= -1;
		}
		
		if (isContainLeft (prevSide) && isContainRight (side)) {
			pos.x *= -1;
		}
		
		if (isContainRight (prevSide) && isContainLeft (side)) {
			pos.x *= -1;
		}
		
		if (isVerticalCenter (prevSide) && isContainTop (side)) {
			pos.y += cameraSize.y / 2;	
		}
		
		if (isVerticalCenter (prevSide) && isContainBottom (side)) {
			pos.y -= cameraSize.y / 2;	
		}

		if (isHorizentalCenter (prevSide) && isContainLeft (side)) {
			pos.x -= cameraSize.x / 2;
		}
		
		if (isHorizentalCenter (prevSide) && isContainRight (side)) {
			pos.x += cameraSize.x / 2;
		}
		
		if (isContainTop (prevSide) && isVerticalCenter (side)) {
			pos.y -= cameraSize.y / 2;	
		}
		
		if (isContainBottom (prevSide) && isVerticalCenter (side)) {
			pos.y += cameraSize.y / 2;	
		}
		
		if (isContainLeft (prevSide) && isHorizentalCenter (side)) {
			pos.x += cameraSize.x / 2;
		}
		
		if (isContainRight (prevSide) && isHorizentalCenter (side)) {
			pos.x -= cameraSize.x / 2;
		}
		
		prevSide = side;
	}
	
	/// <summary>
	/// Determines whether this instance is contain left the specified side.
	/// </summary>
	private bool isContainLeft (UIAnchor.Side side)
	{
		switch (side) {
		case UIAnchor.Side.BottomLeft:
		case UIAnchor.Side.Left:
		case UIAnchor.Side.TopLeft:
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is contain right the specified side.
	/// </summary>
	private bool isContainRight (UIAnchor.Side side)
	{
		switch (side) {
		case UIAnchor.Side.BottomRight:
		case UIAnchor.Side.Right:
		case UIAnchor.Side.TopRight:
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is contain top the specified side.
	/// </summary>
	private bool isContainTop (UIAnchor.Side side)
	{
		switch (side) {
		case UIAnchor.Side.TopLeft:
		case UIAnchor.Side.Top:
		case UIAnchor.Side.TopRight:
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is contain bottom the specified side.
	/// </summary>
	private bool isContainBottom (UIAnchor.Side side)
	{
		switch (side) {
		case UIAnchor.Side.BottomRight:
		case UIAnchor.Side.Bottom:
		case UIAnchor.Side.BottomLeft:
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is vertical center the specified side.
	/// </summary>
	private bool isVerticalCenter (UIAnchor.Side side)
	{
		switch (side) {
		case UIAnchor.Side.Right:
		case UIAnchor.Side.Center:
		case UIAnchor.Side.Left:
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is horizental center the specified side.
	/// </summary>
	private bool isHorizentalCenter (UIAnchor.Side side)
	{
		switch (side) {
		case UIAnchor.Side.Top:
		case UIAnchor.Side.Bottom:
		case UIAnchor.Side.Center:
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// do re position
	/// </summary>
	private void doRePosition ()
	{
	}
	
	/// <summary>
	/// do re scale
	/// </summary>
	private void doReScale ()
	{
		if (!autoScale) {
			return;
		}
		float plus = currentActiveHeight - prevActiveHeight;
		size.y += plus;
	}
	
	/// <summary>
	/// get camera size
	/// </summary>
	private Vector2 getCameraSize ()
	{
		if (camera != null && uiRoot != null) {
			Vector2 size = Vector2.zero;
			size.y = uiRoot.activeHeight;
			size.x = size.y * camera.aspect;
			return size;
		}
		return Vector2.zero;
	}
	
}
