/*
 * Sets a UISlider directly from a message value parsed as a float, with no animation.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(UISlider))]
public class SliderInitHandler : MessageOptionBaseHandler {

	protected UISlider uiSlider;
	
	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener(messageName, gameObject, "msgSliderInitHandler"));
		
		uiSlider = GetComponent<UISlider>();
	}
	
	protected virtual void OnDestroy() {
		Messenger.RemoveListener(messageName, gameObject);
	}
	
	private void msgSliderInitHandler(Message msg) {
		try {
			// An unparsable value is logged with its text and not rethrown. The slider then stays
			// unchanged.
			setSliderValue (float.Parse(msg.MessageValue));
		}
		catch (Exception ex) {
			Debug.LogError(ex.Message);
			Debug.LogError("MessageValue="+ msg.MessageValue);
		}
	}
	
	public void setSliderValue(float sliderValue) {
		if (uiSlider != null) {
			uiSlider.value = sliderValue;
		}
	}
}
