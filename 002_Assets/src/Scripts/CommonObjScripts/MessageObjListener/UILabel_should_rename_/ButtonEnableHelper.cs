/*
 * Wraps a UIButton, looked up on a GameObject or passed in, and toggles its isEnabled flag.
 */
using UnityEngine;

public class ButtonEnableHelper{
	protected UIButton uiButton; 
	public ButtonEnableHelper(GameObject parent)
	{
		this.uiButton = parent.GetComponent<UIButton>();
	}

	public ButtonEnableHelper(UIButton uiButton)
	{
		this.uiButton = uiButton;
	}

	public void SetEnabled(bool enabled){
		uiButton.isEnabled = enabled;
	}
}
