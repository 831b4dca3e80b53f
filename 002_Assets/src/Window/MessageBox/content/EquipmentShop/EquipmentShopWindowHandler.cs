/*
 * Extends the confirm box with layout presets and an optional auto-confirm timer. It listens on
 * its own init message name. Default title and content positions are captured on awake and
 * restored before each layout, so layouts never stack. With a nonzero duration, Update hides the
 * box and invokes the confirm callback once the time has elapsed.
 */
using UnityEngine;

public class EquipmentShopWindowHandler : ConfirmWindowHandler {
	/// <summary>
	/// This separate field holds the typed data object; the base class keeps its own copy.
	/// </summary>
	private EquipmentShopWindowObject dataObj;

	private float _duration;
	private float timeStart;

	Vector3 titlePos = Vector3.zero;
	Vector3 contentPos = Vector3.zero;

	/// <summary>
	/// Setting a nonzero value restarts the timer from the current time, and zero disables it.
	/// </summary>
	private float duration {
		get {
			return _duration;
		}
		set {
			_duration = value;
			if (duration != 0)
				timeStart = Time.time;
		}
	}
	
	protected override void OnAwake() {
		// Must be assigned before base.OnAwake, which registers the listeners.
		registerInitConfirmMessage = "MessageBox.InitEquipmentShopConfirm";


		base.OnAwake();
		keepDefaultLayoutInfo();
	}
	
	protected override void init(ObjectMessage objMsg) {		

		base.init(objMsg);
		dataObj = (EquipmentShopWindowObject)objMsg.obj;
		duration = dataObj.duration;
		doLayout(dataObj.layout);
	}

	void Update () {
		updateDuration();
	}

	void updateDuration() {
		// Example: duration 3 set at time 10 fires at time 13 or later, once, because duration is
		// reset to 0.
		if (duration != 0 && (Time.time - timeStart) >= duration) {
			Messenger.SendToListeners(new Message ("MessageBox.DisplayConfirm","false"), null);
			duration = 0;
			if (dataObj.clickedConfirm != null) {
				dataObj.clickedConfirm();				
			}
		}
	}

	void doLayout(EquipmentShopWindowObject.Layout layout) {
		restoreDefaultLayout();
		switch (layout) {
		case EquipmentShopWindowObject.Layout.Default:
			break;
		case EquipmentShopWindowObject.Layout.CreateUserShop:
			if (title != null) {
				Vector3 pos = title.transform.localPosition;
				pos.y = -195;
				title.transform.localPosition = pos;
			}
			if (content != null) {
				Vector3 pos = content.transform.localPosition;
				pos.y = 320;
				content.transform.localPosition = pos;
			}
			break;
		case EquipmentShopWindowObject.Layout.UserShopBuy:
			if (content != null) {
				Vector3 pos = content.transform.localPosition;
				pos.y = 230;
				content.transform.localPosition = pos;
			}
			break;
		}
	}

	void keepDefaultLayoutInfo() {
		if (title != null) {
			titlePos = title.transform.localPosition;
		}
		if (content != null) {
			contentPos = content.transform.localPosition;
		}
	}
	void restoreDefaultLayout() {
		// Restores button visibility too, so every layout starts with both buttons shown.
		setBtnConfirmActive(true);
		setBtnCancelActive(true);
		if (title != null) {
			title.transform.localPosition = titlePos;
		}
		if (content != null) {
			content.transform.localPosition = contentPos;
		}
	}

	void setBtnConfirmActive(bool active) {
		if (btnConfirm != null) {
			btnConfirm.SetActive(active);
		}
	}
	void setBtnCancelActive(bool active) {
		if (btnCancel != null) {
			btnCancel.SetActive(active);
		}
	}
}
