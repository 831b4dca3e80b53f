/*
 * Relays the string value of each message received under messageName to the UISlider on this same
 * object as a Slider.SetValue message.
 */
using UnityEngine;

public class ExpBarInitHandler : SliderInitHandler
{
		protected override void OnAwake ()
		{
				Messenger.RegisterListener (new Listener (messageName, gameObject, "msgHandler"));
				uiSlider = base.GetComponent<UISlider> ();
		}

		protected override void OnDestroy ()
		{
				Messenger.RemoveListener (messageName, gameObject);
		}

		private void msgHandler (Message msg)
		{
				MessageManager.Instance.SendToListeners (new Message ("Slider.SetValue", msg.MessageValue), uiSlider.gameObject);
		}
}
