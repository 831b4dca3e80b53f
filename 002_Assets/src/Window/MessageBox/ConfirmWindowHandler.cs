/*
 * Handles the confirm box of a message box. Subclasses may change the three message names before
 * base OnAwake registers them. init links the caller's confirm callback and this handler's cencel
 * to the button events, sets the optional button text and broadcasts "MessageBox.DisplayConfirm"
 * "true". Confirming runs the callback, hides the box and unlinks the callbacks, so each init
 * pairs with one confirm.
 */
using UnityEngine;

public class ConfirmWindowHandler : WindowHandler {
	public ButtonClickEvent clickedConfirm;
	public GameObject btnConfirm;
	public UILabel btnConfirmLabel;

	private ConfirmWindowObject dataObj;
	
	protected string registerInitConfirmMessage = "MessageBox.InitConfirm";
	protected string registerConfirmMessage = "Window.Confirm";
	protected string registerConfirmCancelMessage = "Window.ConfirmCancel";
	
	protected override void OnAwake() {
		base.OnAwake();
		Messenger.RegisterListener(new Listener(registerInitConfirmMessage, this.gameObject, "init"));
		Messenger.RegisterListener(new Listener(registerConfirmMessage, this.gameObject, "confirm"));
		Messenger.RegisterListener(new Listener(registerConfirmCancelMessage, this.gameObject, "cancel"));
	}
	
	protected override void OnDestroy() {
		Messenger.RemoveListener(registerInitConfirmMessage, this.gameObject);
		Messenger.RemoveListener(registerConfirmMessage, this.gameObject);
		Messenger.RemoveListener(registerConfirmCancelMessage, this.gameObject);
        base.OnDestroy();
	}
	
	/// <summary>
	/// dataObj.clickedCancel is overwritten with cencel, so any cancel callback the caller supplied
	/// is replaced.
	/// </summary>
	protected override void init(ObjectMessage objMsg) {		
		base.init(objMsg);
		dataObj = objMsg.obj as ConfirmWindowObject;
		clickedConfirm += dataObj.clickedConfirm;
		dataObj.clickedCancel = new ButtonClickEvent(cencel);
		clickedCancel += dataObj.clickedCancel;

		// Change Button Text
		if (!string.IsNullOrEmpty(dataObj.buttonConfirmText))
		{
			btnConfirmLabel.text = dataObj.buttonConfirmText;
		}

		// Notify container show button group
		Messenger.SendToListeners(new Message("MessageBox.DisplayConfirm", "true"), gameObject);
	}
	
	private void confirm (Message m) {
		if (clickedConfirm != null) {
			clickedConfirm();
		}
		Messenger.SendToListeners(new Message ("MessageBox.DisplayConfirm", "false"), gameObject);
		removeButtonsListeners();
	}
	
	private void cencel () {
		Messenger.SendToListeners(new Message ("MessageBox.DisplayConfirm","false"), gameObject);
	}
	
	/// <summary>
	/// Exceptions are swallowed, covering the case where dataObj is still null because init never
	/// ran.
	/// </summary>
	protected override void removeButtonsListeners() {
		base.removeButtonsListeners();
		try {
			clickedConfirm -= dataObj.clickedConfirm;
			clickedCancel -= dataObj.clickedCancel;
		} catch {}
	}
}
