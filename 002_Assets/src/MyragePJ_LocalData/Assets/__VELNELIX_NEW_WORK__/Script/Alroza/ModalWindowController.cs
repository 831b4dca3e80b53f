using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// モーダルウィンドウを表示し、"ModalWindow.DismissCurrentWindow" で最前面のウィンドウを閉じる
/// </summary>
public class ModalWindowController : MessageBehaviour {
	private Stack<GameObject> windows = new Stack<GameObject>();
	private Stack<ScreenBlockerOption> options = new Stack<ScreenBlockerOption>();

	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener("ModalWindow.DismissCurrentWindow", this.gameObject, "dismissCurrentWindow"));
	}

	private void OnDestroy() {
		Messenger.RemoveListener("ModalWindow.DismissCurrentWindow", this.gameObject);
	}

	public void PresentWindow(GameObject window, ScreenBlockerOption option = ScreenBlockerOption.Block) {
		Vector3 scale = window.transform.localScale;
		window.transform.parent = transform;
		window.transform.localPosition = Vector3.zero;
		window.transform.localScale = scale;
		window.SetActive(true);

		windows.Push(window);
		options.Push(option);
		if (option == ScreenBlockerOption.Block) {
			Messenger.SendToListeners(new Message("CommonUI.DisplayScreenBlocker", bool.TrueString));
		}
	}

	private void dismissCurrentWindow(Message m) {
		if (windows.Count == 0) {
			return;
		}

		GameObject window = windows.Pop();
		ScreenBlockerOption option = options.Pop();
		if (window != null) {
			window.SetActive(false);
		}
		if (option == ScreenBlockerOption.Block) {
			Messenger.SendToListeners(new Message("CommonUI.DisplayScreenBlocker", bool.FalseString));
		}
	}
}
