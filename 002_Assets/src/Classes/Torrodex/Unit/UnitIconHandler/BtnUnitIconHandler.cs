/*
 * Drives one unit icon button. A status table switches it between available, unavailable and
 * selected looks. A short click sends UnitList.Clicked, and holding for one second without
 * dragging fetches the unit's detail and opens its profile. Once a long press has opened the
 * profile, the click that follows only sends UnitList.SetPressedUnitData, so the normal click flow
 * does not also run. Long presses are ignored in the sc_unit scene.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (UIButton))]
public class BtnUnitIconHandler : MessageBehaviour
{
	public UnitIconStatus currentStatus;
	public DataUnitBase dataItem {
		set {_dataItem = value;}
		get {return _dataItem;}
	}

	private StatusHandler setAvailable;
	private StatusHandler setUnavailable;
	private StatusHandler setSelected;
	/// <summary>
	/// Maps each status to the delegate that applies it; it is filled in OnAwake, so
	/// changeUnitIconStatus cannot be used before then.
	/// </summary>
	private Dictionary<UnitIconStatus, StatusHandler> statusHandlers;
	private delegate void StatusHandler();
	private Color selectedColor;
	private Color defaultColor;
	private UIButton btnInstance;
	private bool isTriggeredDisplayProfile;

	protected DataUnitBase _dataItem;
	
	public enum UnitIconStatus : int {
		AVAILABLE = 0,
		UNAVAILABLE = 1,
		SELECTED = 2
	}

	private void OnDestroy() {
		setAvailable -= new StatusHandler(setUnitIconAvailable);
		setUnavailable -= new StatusHandler(setUnitIconUnavailable);
		setSelected -= new StatusHandler(setUnitIconSelected);
	}

	protected override void OnAwake()
	{
		btnInstance = GetComponent<UIButton>();
		defaultColor = btnInstance.defaultColor;
		// The button's original disabledColor is kept as the selected tint before all three
		// interaction colours are overwritten with mid grey.
		selectedColor = btnInstance.disabledColor;
		btnInstance.pressed = btnInstance.disabledColor = btnInstance.hover = new Color(0.5f,0.5f,0.5f);
		initStatusHandlers();
	}
	
	private void initStatusHandlers() {
		setAvailable = new StatusHandler(setUnitIconAvailable);
		setUnavailable = new StatusHandler(setUnitIconUnavailable);
		setSelected = new StatusHandler(setUnitIconSelected);
		statusHandlers = new Dictionary<UnitIconStatus, StatusHandler>() {
			{UnitIconStatus.AVAILABLE, setAvailable},
			{UnitIconStatus.UNAVAILABLE, setUnavailable},
			{UnitIconStatus.SELECTED, setSelected}
		};
	}
	
	private void setUnitIconAvailable(){
		btnInstance.defaultColor = defaultColor;
		btnInstance.OnHover(false);
		btnInstance.enabled = true;
		this.collider.enabled = true;
		UnitIconHandler selectNumberIconHandler = GetComponent<UnitIconHandler>();
		if (selectNumberIconHandler != null) {
			// Clears any selection number shown by a UnitIconHandler on the same object.
			selectNumberIconHandler.SelectedNumber = 0;
		}
		btnInstance.UpdateColor(true, true);
	}
	
	private void setUnitIconUnavailable(){
		// Disabling the collider stops the icon from receiving touch events, unlike the selected
		// state, which leaves the collider on.
		this.collider.enabled = false;
		btnInstance.enabled = false;
		btnInstance.UpdateColor(false, true);
	}
	
	private void setUnitIconSelected(){
		btnInstance.defaultColor = selectedColor;
		btnInstance.UpdateColor(false, true);
		btnInstance.enabled = false;
	}

	protected virtual void OnClick(){
		AudioCenter.player.PlaySE("ui_click");
		// Switches to the cached entry when one exists, so messages carry the latest unit data.
		if (CommData.UnitList.unitItems.ContainsKey(dataItem.member_unit_id)) {
			dataItem = CommData.UnitList.unitItems[dataItem.member_unit_id];
		}

		if (isTriggeredDisplayProfile && Application.loadedLevelName != "sc_unit") {
			Messenger.SendToListeners(new ObjectMessage("UnitList.SetPressedUnitData",dataItem));
			return;
		}
		Messenger.SendToListeners(new ObjectMessage("UnitList.Clicked",dataItem));
	}

	private void OnPress(bool isDown){
		if (Application.loadedLevelName == "sc_unit") return;
		if (isDown){
			isTriggeredDisplayProfile = false;
			StartCoroutine("displayUnitDetail");
		}
		else if(!isTriggeredDisplayProfile){
			StopCoroutine("displayUnitDetail");
		}
	}

	private void OnDrag(Vector2 delta){
		// Any drag step of one unit or more on either axis is treated as a scroll and cancels the
		// long press.
		if (Mathf.Abs(delta.y) >= 1f || Mathf.Abs(delta.x) >= 1f ) {
			StopCoroutine("displayUnitDetail");
		}
	}

	private System.Collections.IEnumerator displayUnitDetail(){
		yield return new WaitForSeconds(1f);
		isTriggeredDisplayProfile = true;
		UnitListManager.FetchUnitDetail((DataUnitList.DataUnitItem)dataItem, OnFetchDetailCallBack);
	}

	private void OnFetchDetailCallBack(DataUnitList.DataUnitItem unit){
		// Ignores its argument and rereads the cache by the icon's own member_unit_id.
		string unit_id = dataItem.member_unit_id;
		var unitItem = CommData.UnitList.unitItems[unit_id];

		dataItem = unitItem;
		
		dataItem.CalculateTotalEquipmentValue(true);
		
		Messenger.SendToListeners(new ObjectMessage("UnitList.Selected",dataItem));
		Messenger.SendToListeners(new ObjectMessage("UnitList.SetEqptAddValue",dataItem));
		Messenger.SendToListeners(new Message("UnitList.DisplayProfile","true"));
	}

	public void changeUnitIconStatus(BtnUnitIconHandler.UnitIconStatus status) {
		// All three enum values are mapped, so every declared status has a handler.
		this.statusHandlers[status]();
		currentStatus = status;
	}
}
