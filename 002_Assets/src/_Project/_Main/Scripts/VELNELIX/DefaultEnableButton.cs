using UnityEngine;

public class DefaultEnableButton : MessageBehaviour {
	private UIButton uiButton;

	protected override void OnAwake() {
		uiButton = GetComponent<UIButton>();
	}

	protected void setButtonEnable(bool isEnable) {
		if (uiButton == null) {
			uiButton = GetComponent<UIButton>();
		}
		uiButton.isEnabled = isEnable;
	}

	private void setButtonEnableFromMessage(Message m) {
		setButtonEnable(bool.Parse(m.MessageValue));
	}
}
