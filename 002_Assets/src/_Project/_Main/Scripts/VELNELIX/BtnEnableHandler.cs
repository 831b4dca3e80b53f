/*
 * Starts its UIButton disabled and then sets it from the "true" or "false" value of messageName
 * messages. enableButton fetches the button itself when a message arrives before Start has run.
 */
using UnityEngine;

[RequireComponent (typeof (UIButton)) ]
public class BtnEnableHandler : MessageOptionBaseHandler {
    private UIButton uiButton;
    
	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener(messageName, gameObject, "enableButton"));
	}
   
	private void Start () {
        uiButton = GetComponent<UIButton>();
        uiButton.isEnabled = false;
        uiButton.UpdateColor(false, true);
	}
    private void enableButton(Message m) {
        if (uiButton == null) {
            uiButton = GetComponent<UIButton>();
        }
        
        bool isEnableBtn = bool.Parse(m.MessageValue);
        uiButton.isEnabled = isEnableBtn;
    }
}
