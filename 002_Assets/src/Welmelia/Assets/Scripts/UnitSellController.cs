/*
 * Runs the unit sell screen. Clicking a unit fetches its detail; a unit that passes CheckSell is
 * then given to addUniqueUnit, whose result decides whether its icon shows as selected or
 * available. After each change the total price, the count text, the sell button and the list's
 * selection numbers are refreshed. Confirming shows a warning dialog first when any selected unit
 * reaches warningRarityLevel, then a result dialog whose confirm button calls the sell API. A
 * successful sale updates the player's money, clears the selection and removes the sold units from
 * the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Velnelix.ServerAccess.Sell))]
public class UnitSellController : PlayerUnitClickHandler
{
	private enum SellContentStatus {
		Idle, DisplayResultWindow
	}
	
	private SellContentStatus desiredContentStatus;
	private SellContentStatus currentContentStatus;
	
	/// <summary>
	/// Selling any unit whose rarity is at or above this value goes through the warning dialog
	/// first.
	/// </summary>
	private int warningRarityLevel = 3;
	
	private int totalSellPrice = 0;
	
	/// <summary>
	/// Passed to the container as its size and shown as the denominator of the count text, e.g.
	/// 4/10.
	/// </summary>
	private int maxSelectableSellUnits = 10;
	
	private UnitContainer sellUnits;

	private Velnelix.ServerAccess.Sell apiSell;

	protected override void OnAwake()
	{
		base.OnAwake();
		Messenger.RegisterListener(new Listener("UnitSell.Sell", gameObject, "confirmSell"));
		Messenger.RegisterListener(new Listener("UnitSell.Cancel", gameObject, "cancelSell"));

		Messenger.RegisterListener(new Listener("CommonUI.DisplayNextContent", gameObject, "displayNextContent"));
		Messenger.RegisterListener(new Listener("UnitList.AfterSetupViewport", gameObject, "afterSetUpViewport"));
		// This listener takes a method reference, while the others above name their handler by
		// string.
		Messenger.RegisterListener(new Listener("UnitList.UpdateUnitCount", gameObject, OnUpdateUnitCount));
		initContainers();

		apiSell = GetComponent<Velnelix.ServerAccess.Sell>();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		Messenger.RemoveListener("UnitSell.Sell", gameObject);
		Messenger.RemoveListener("UnitSell.Cancel", gameObject);

		Messenger.RemoveListener("CommonUI.DisplayNextContent", gameObject);
		Messenger.RemoveListener("UnitList.AfterSetupViewport", gameObject);
		Messenger.RemoveListener("UnitList.UpdateUnitCount", gameObject);
		// Clearing on destroy resets every selected icon to available and sets the total and count
		// displays back to zero.
		cancelSell(null);
	}
	
	protected override void Start()
	{
		base.Start();
		Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
	}

	private void initContainers(){
		sellUnits = new UnitContainer(maxSelectableSellUnits);
	}

	/// <summary>
	/// The unit is handled only when its detail arrives in the callback; the coroutine itself ends
	/// at once.
	/// </summary>
	protected override IEnumerator unitOnClick() {
		DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
		UnitListManager.FetchUnitDetail(
			unit,
			(DataUnitList.DataUnitItem unitDetail) => {
				// Reads the entry again from the player's unit list by member id, so the selection
				// holds that list's object.
				clickedUnitDataItem = CommData.UnitList.unitItems[unitDetail.member_unit_id];
				if (clickedUnitDataItem == null) {
					return;
				}
				selectSellUnit((DataUnitList.DataUnitItem)clickedUnitDataItem);
			}
		);
		yield break;
	}


	private void selectSellUnit(DataUnitList.DataUnitItem item){

		// An ineligible unit only plays a warning sound and leaves the selection unchanged.
		if (!CheckSell(item)) {
			MessageManager.Instance.SendToListeners(new Message("AudioCenter.PlaySE", "bt_warning"));
			return;
		}
		

		bool isSelected = sellUnits.addUniqueUnit(item ,true);
		BtnUnitIconHandler.UnitIconStatus status;
		if(isSelected){
			status = BtnUnitIconHandler.UnitIconStatus.SELECTED;
		}else{
			status = BtnUnitIconHandler.UnitIconStatus.AVAILABLE;
		}

		calculateSellingUnitsPrice(sellUnits.getUnits());
		Messenger.SendToListeners(new Message("UnitSell.UpdateTotalPrice", totalSellPrice.ToString()));
		
		string sellingUnitCount = sellUnits.unitCount.ToString() + "/" + maxSelectableSellUnits;
		Messenger.SendToListeners(new Message("UnitSell.UpdateSellingUnitCount", sellingUnitCount));
		setSellButtonEnable();
		UnitListManager.SetSelectedNumber(sellUnits.getUnits());
		UnitListManager.SetUnitIconStatus(item, status);


	}

	/// <summary>
	/// A unit cannot be sold while it is in a party, while any equipment id is something other than
	/// empty or "0", or while on_protect is "1".
	/// </summary>
	private bool CheckSell(DataUnitList.DataUnitItem item)
	{
		if(item.inParty){
			return false;
		}
		if (!string.IsNullOrEmpty(item.member_armor_id) && item.member_armor_id != "0"
		    || !string.IsNullOrEmpty(item.member_accessory_id) && item.member_accessory_id != "0"
		    || !string.IsNullOrEmpty(item.member_weapon_id) && item.member_weapon_id != "0")
		{
			return false;
		}
		if (item.on_protect == "1")
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Recomputed from zero over the whole selection after every change, adding the formula's price
	/// for each unit from its level, rarity and base price.
	/// </summary>
	private void calculateSellingUnitsPrice(List<DataUnitList.DataUnitItem> items){
		totalSellPrice = 0;
		foreach(DataUnitList.DataUnitItem item in items){
			totalSellPrice += VELNELIX.FORMULA.calc_unit_selling_price( item.unit_level, item.rarity, item.base_selling_price );

		}

	}
	
	private void resetUnitIconStatus(List<DataUnitList.DataUnitItem> items){
		foreach(DataUnitList.DataUnitItem item in items){
			UnitListManager.SetUnitIconStatus(item, BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
		}
	}
	
	private void setSellButtonEnable(){
		string enable = "false";
		// The button is enabled only while at least one unit is selected.
		if (sellUnits.unitCount > 0){
			enable = "true";
		}
		
		Messenger.SendToListeners(new Message("UnitSell.EnableSellButton", enable));
	}
	
	private void confirmSell(){
		desiredContentStatus = SellContentStatus.Idle;
		// With a high-rarity unit selected, the result dialog opens only after the warning's
		// confirm button finishes its tween.
		if (warningUnitRarityCheck()){
			displayWarningWindow();
			return;
		}
		
		displaySellResultWindow();
	}
	
	private void displayNextContent(){
		// Acts only when the desired state differs from the last one handled, and records it
		// afterwards, so a repeated message does not open the window again.
		if (desiredContentStatus == currentContentStatus){
			return;
		}
		
		switch(desiredContentStatus) {
		case SellContentStatus.DisplayResultWindow:
			displaySellResultWindow();
			break;
		}
		
		currentContentStatus = desiredContentStatus;
	}
	
	private void afterSetUpViewport(Message msg){
		UpdateUnitIconStatus();
	}

	/// <summary>
	/// After a list refresh, first marks unsellable units, then restores selection numbers and the
	/// selected status for the units still held.
	/// </summary>
	private void OnUpdateUnitCount(Message msg)
	{
		UpdateUnitIconStatus();

		UnitListManager.SetSelectedNumber(sellUnits.getUnits());
		UnitListManager.SetUnitIconStatus(sellUnits.getListMemberUnitId(), BtnUnitIconHandler.UnitIconStatus.SELECTED);
	}
	
	private bool warningUnitRarityCheck(){
		List<DataUnitList.DataUnitItem> units = sellUnits.getUnits();
		foreach (DataUnitList.DataUnitItem unit in units){
			if (unit.rarity >= warningRarityLevel){
				return true;
			}
		}
		return false;
	}

	private void displayWarningWindow(){
		new MessageBox.UnitConfirm () {
			titleLabel = Localization.instance.Get("unit_sell_warning_title"),
			contentLabel = Localization.instance.Get("unit_sell_warning_content"),
			OnConfirmButtonTweenFinished = changeToDisplayResultStatus,
			unitDataList = sellUnits.getUnits()
		}.Display();
	}

	private void changeToDisplayResultStatus(){
		displaySellResultWindow();
	}

	private void goSell(){
		StartCoroutine(sell());
	}
	
	private void displaySellResultWindow(){

		// The price shown is the total computed at the last selection change, placed between two
		// localized text parts.
		new MessageBox.UnitConfirm () {
			titleLabel = Localization.instance.Get("unit_sell_result_title"),
			contentLabel = Localization.instance.Get("unit_sell_result_content_1") + totalSellPrice + Localization.instance.Get("unit_sell_result_content_2"),
			OnConfirmButtonClicked = goSell,
			unitDataList = sellUnits.getUnits()
		}.Display();

	}
	
	private IEnumerator sell() {

		yield return StartCoroutine(
			apiSell.request(sellUnits.getUnits())
		);

		// On failure the selection and the player's money are left as they were.
		if (!apiSell.isSucceed) {
			Debug.LogWarning("The request of selling units is failed.");
			yield break;
		}
		
		#region Updating Player's Money is Displaying on UI
		// Stores the money returned by the server in the shared player data and pushes it to the
		// money display.
		CommData.MemberMe.item.money = apiSell.dataItem.item.money;
		Messenger.SendToListeners(new Message("CommonUI.UpdateMoney", apiSell.dataItem.item.money.ToString()));
		#endregion
		
		// Read before cancelSell, which replaces the container, so this list still names the sold
		// units for removal.
		List<DataUnitList.DataUnitItem> listUnit = sellUnits.getUnits(); 
		cancelSell(null);
		UnitListManager.RemoveUnit(listUnit);
	}
	
	private void cancelSell(Message m){
		resetUnitIconStatus(sellUnits.getUnits());
		initContainers();
		setSellButtonEnable();
		Messenger.SendToListeners(new Message("UnitSell.UpdateTotalPrice", "0"));
		Messenger.SendToListeners(new Message("UnitSell.UpdateSellingUnitCount", "0/" + maxSelectableSellUnits));
	}

	/// <summary>
	/// Collects the member ids of every unit in the player's list that fails CheckSell and passes
	/// them to SetAllSelectedButtonStatus.
	/// </summary>
	private void UpdateUnitIconStatus()
	{
		List<string> enableSelectedIds = new List<string>();
		
		foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values) {
			if (!CheckSell(item))
			{
				enableSelectedIds.Add(item.member_unit_id);
			}
		}
		
		UnitListManager.SetAllSelectedButtonStatus(enableSelectedIds);
	}
}
