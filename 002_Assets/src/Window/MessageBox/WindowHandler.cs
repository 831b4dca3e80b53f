using UnityEngine;

public class WindowHandler : MessageBehaviour {
	public UILabel title;
	public UILabel content;
	public GameObject btnCancel;
	public UISprite background;

	public ButtonClickEvent clickedCancel;

	protected virtual void OnDestroy() {
	}

	protected virtual void init(ObjectMessage objMsg) {
		WindowObject dataObj = objMsg.obj as WindowObject;
		if (title != null) {
			title.text = dataObj.title;
		}
		if (content != null) {
			content.text = dataObj.content;
		}
	}

	protected virtual void cancel(Message m) {
		if (clickedCancel != null) {
			clickedCancel();
		}
		removeButtonsListeners();
	}

	protected virtual void removeButtonsListeners() {
	}
}
