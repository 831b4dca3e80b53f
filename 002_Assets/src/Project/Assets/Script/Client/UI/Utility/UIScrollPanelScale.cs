/*
 * When the UIRoot's manualHeight grows past 960, grows a scroll panel's clip height by the same
 * amount and lowers the panel by half of it, starting from originHeiht and originY.
 */
using UnityEngine;

/// <summary>
/// UIScrollPanelScale.cs
/// for NGUI
///
/// UIRootScaleによってManualHeightが大きくなった場合、
/// ScrollPanelのclipRangeのheight値も必要なので、
/// adaptをかける
/// 
/// @date  2012/9/14
/// </summary>
[ExecuteInEditMode]
public class UIScrollPanelScale : MonoBehaviour
{
	public bool reSizeNow;
	public UIRoot uiRoot_;
	public UIPanel uiPnl;
	public Vector4 size;
	public Vector3 pos;

	private int manualHeight = 960;
	private int rootHeight = 960;
	
	/// can change outside
	public int originHeiht = 300;
	public int originY = 180;

	void Start ()
	{
		size = uiPnl.clipRange;
		pos = uiPnl.transform.localPosition;
		rootHeight = uiRoot_.manualHeight;
		reSizeNow = true;
	}
	
	void Update ()
	{
		/* update size when manual height changed */
		if (uiRoot_.manualHeight != rootHeight) {
			rootHeight = uiRoot_.manualHeight;
			reSizeNow = true;
		}
		
		if (!reSizeNow) {
			return;
		}
		reSizeNow = false;
		// With rootHeight 1136, offset is 176, so the clip height becomes 476 and y becomes 180 -
		// 88 = 92.
		int offset = rootHeight - manualHeight;
		size.w = originHeiht + offset;
		uiPnl.clipRange = size;
		pos.y = originY - (offset/2);
		uiPnl.transform.localPosition = pos;
	}
	
}
