using UnityEngine;
using System;

/// <summary>
/// お知らせウィンドウ。クリックされたら onClick を呼び、無ければ閉じる
/// </summary>
public class NoticeWindow : MonoBehaviour {
	public UILabel messageLabel;

	public Action onClick;

	public void SetMessage(string message) {
		messageLabel.text = message;
	}

	void OnClick() {
		if (onClick != null) {
			onClick();
		} else {
			MessageManager.Instance.SendToListeners(new Message("ModalWindow.DismissCurrentWindow", string.Empty));
		}
	}
}
