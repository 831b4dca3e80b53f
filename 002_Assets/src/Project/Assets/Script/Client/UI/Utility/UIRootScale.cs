/*
 * Keeps the UIRoot in fixed-size scaling and stretches its manualHeight when the screen is
 * narrower than manualWidth:manualHeight. A 640x960 layout then gains height on taller screens
 * instead of shrinking.
 */
using UnityEngine;

/// <summary>
/// UIRootScale.cs
/// for NGUI
///
/// 固定サイズを使いつつ、Rootのサイズを補正して
/// UIをつかう
///
/// 横長の画面でもUIの表示が拡張されるようにする
/// マージンは常に0
/// 
/// @date  2012/9/14
/// @desc  fix for resize
/// </summary>
[ExecuteInEditMode]
public class UIRootScale : MonoBehaviour
{
	/// private
	private UIRoot uiRoot_;
	
	/// public
	public int manualWidth = 640;
	public int manualHeight = 960;
	
	public float ratio {
		get {
			return uiRoot_ ? (float)Screen.height / (float)uiRoot_.manualHeight: 1;
		}
	}
	
	void Awake ()
	{
		uiRoot_ = GetComponent<UIRoot>();
	}

	void Update ()
	{
		if (uiRoot_ && manualWidth > 0 && manualHeight > 0) {
			
			int manualActiveHeight = manualHeight;
			// s compares the screen aspect with the design aspect. For a 640x1136 screen, s =
			// 1136*640/(640*960) ≈ 1.18, so the height becomes 1136, while wider screens keep 960.
			float s = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
			if (s > 1.0f) {
				manualActiveHeight = (int)(manualActiveHeight * s);
			}
			
			if (uiRoot_.scalingStyle != UIRoot.Scaling.FixedSize) {
				uiRoot_.scalingStyle = UIRoot.Scaling.FixedSize;
			}
			if (uiRoot_.manualHeight != manualActiveHeight) {
				uiRoot_.manualHeight = manualActiveHeight;
			}
			if (uiRoot_.minimumHeight > 1) {
				uiRoot_.minimumHeight = 1;	
			}
			if (uiRoot_.maximumHeight < int.MaxValue) {
				uiRoot_.maximumHeight = int.MaxValue;	
			}
		}
	}
}
