using UnityEngine;
using System;

/// <summary>
/// OK / キャンセルの確認ウィンドウ。押されたら "ModalWindow.DismissCurrentWindow" で閉じる
/// </summary>
public class ConfirmWindow : MonoBehaviour {
	public UILabel messageLabel;
	public GameObject okButton;
	public GameObject cancelButton;

	public Action okAction;

	void Awake() {
		UIEventListener.Get(okButton).onClick = onClickOK;
		UIEventListener.Get(cancelButton).onClick = onClickCancel;
	}

	public void SetMessage(string message) {
		messageLabel.text = message;
	}

	private void onClickOK(GameObject go) {
		dismiss();
		if (okAction != null) {
			okAction();
		}
	}

	private void onClickCancel(GameObject go) {
		dismiss();
	}

	private void dismiss() {
		MessageManager.Instance.SendToListeners(new Message("ModalWindow.DismissCurrentWindow", string.Empty));
	}
}
