/*
 * Tints the widget with one of two colors chosen by a true or false message value; isRevert swaps
 * which value counts as enabled.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIWidgetColorHandler : MessageOptionBaseHandler {

	private UIWidget self;
	public bool isRevert = false;
	public Color32 color_Enable = new Color32(255,255,255,255);
	public Color32 color_DisEnable = new Color32(255,100,100,255);
	
	void OnEnable()
	{
		Messenger.RegisterListener(new Listener(messageName, this.gameObject, "updateColor"));
		self = gameObject.GetComponent<UIWidget> ();
	}
	
	protected virtual void updateColor(Message m)
	{		
		bool isEnabled = true;
		Color32 updateColor = color_Enable;
		
		// A value that is not a bool leaves the color unchanged. For example, "false" with
		// isRevert set gives color_Enable.
		if (!bool.TryParse (m.MessageValue,out isEnabled)) {
			return;
		}
		
		if (isRevert) {
			isEnabled = !isEnabled;
		}
		
		if (!isEnabled) {
			updateColor = color_DisEnable;
		}
		
		self.color = updateColor;
	}
}
