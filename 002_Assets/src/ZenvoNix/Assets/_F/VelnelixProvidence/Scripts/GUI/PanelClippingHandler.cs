/*
 * Switches a UIPanel's clip range between two preset rectangles when its message arrives. The
 * object is moved back to its original local position each time.
 */
using System.Collections.Generic;
using UnityEngine;


[RequireComponent (typeof(UIPanel))]
public class PanelClippingHandler : MessageOptionBaseHandler {
	
	public enum PanelSlipSize {
		FullSize,
		HalfSize
	};
	
	private UIPanel uiPanel;
	private Vector3 localPosition;
	
	public Vector4 fullSize;
	public Vector4 halfSize;
	/// <summary>
	/// Filled in OnAwake. The Vector4 values are copied then, so later edits to fullSize or
	/// halfSize have no effect.
	/// </summary>
	private Dictionary<PanelSlipSize, Vector4> clipRange;
	
	protected override void OnAwake(){
		Messenger.RegisterListener(new Listener(messageName, gameObject, "changeClipRange"));
		
		uiPanel = GetComponent<UIPanel>();
		
		clipRange = new Dictionary<PanelSlipSize, Vector4>{
			{ PanelSlipSize.FullSize, fullSize },
			{ PanelSlipSize.HalfSize, halfSize }
		};
		
		// Recorded once, before any clip change, so each switch can restore it.
		localPosition = transform.localPosition;
	}
	
	private void changeClipRange(ObjectMessage objMsg){
		// obj must hold an int. 0 selects FullSize and 1 selects HalfSize. Any other number is not
		// in clipRange and makes the lookup throw KeyNotFoundException.
		PanelSlipSize slipSize = (PanelSlipSize)((int)objMsg.obj);
		
		/*大小改變後，物件會跑偏，固記錄原本的localPosition，並做調整*/
		transform.localPosition = localPosition;
		uiPanel.clipRange = clipRange[slipSize];
	}
}
