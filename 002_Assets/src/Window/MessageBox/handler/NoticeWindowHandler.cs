using UnityEngine;

/// <summary>
/// Handles the single-button notice box. init routes the cancel button to a call that broadcasts
/// "MessageBox.DisplayNotice" "false". removeButtonsListeners unlinks that handler only once init
/// has stored it.
/// </summary>
public class NoticeWindowHandler : WindowHandler {
	private WindowObject dataObj;

	protected override void OnAwake() {
		base.OnAwake();
		Messenger.RegisterListener(new Listener("MessageBox.InitNotice", this.gameObject, "init"));
		Messenger.RegisterListener(new Listener("Window.NoticeOK", this.gameObject, "cancel"));
	}

	protected override void OnDestroy() {
        base.OnDestroy();
		Messenger.RemoveListener("MessageBox.InitNotice", this.gameObject);
		Messenger.RemoveListener("Window.NoticeOK", this.gameObject);
	}

	protected override void init (ObjectMessage objMsg) {
		base.init (objMsg);
		dataObj = (WindowObject)objMsg.obj;
		// Any cancel callback the caller supplied is replaced by this handler's cancel.
		dataObj.clickedCancel = new ButtonClickEvent(cancel);
		clickedCancel += dataObj.clickedCancel;
	}

	protected override void removeButtonsListeners() {
		if (dataObj == null || dataObj.clickedCancel == null)
		{
			return;
		}
		clickedCancel -= dataObj.clickedCancel;
	}

	private void cancel() {
		Messenger.SendToListeners(new Message ("MessageBox.DisplayNotice","false"), null);
	}

}
