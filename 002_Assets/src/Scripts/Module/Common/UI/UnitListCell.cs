/*
 * Wraps one unit's icon as a grid cell. Init adds a 115-square collider and a drag component,
 * makes sure a UIButton and a BtnUnitIconHandler exist, and asks UnitIconRuntimePool for the icon.
 * The icon arrives later through IconCallBack, which reapplies the stored sort field, party flag,
 * extras and active state, so the setters keep their values in fields and work before the icon
 * exists. Inactive cells are forced to UNAVAILABLE, and their icon is moved to the "preparation"
 * layer.
 */
using UnityEngine;

#pragma warning disable 618
public class UnitListCell : MonoBehaviour
{
	public DataUnitList.DataUnitItem UnitData { get; set;}
	
	private Transform currentIcon;
	private UnitIconHandler iconHandler;
	private BtnUnitIconHandler buttonHandler;
	
	private BtnUnitIconHandler.UnitIconStatus currentIconStatus;
	/// <summary>
	/// Starts true, so a new cell counts as shown until SetActive(false) is called.
	/// </summary>
	private bool currentActiveStatus = true;
	private int currentSelectedNumber;
	/// <summary>
	/// Sort field given to the icon until SetSortField changes it.
	/// </summary>
	private string currentSortField = "level";
	
	public void Init (DataUnitList.DataUnitItem data)
	{
		UnitData = data;
		
		AddCollider ();
		SetIconHandler ();
		
		LoadIcon ();
		
	}
	
	public void SetActive (bool status)
	{
		currentActiveStatus = status;
		ChangeIconStatus ();
		
		var iconStatus = (status ? BtnUnitIconHandler.UnitIconStatus.AVAILABLE : BtnUnitIconHandler.UnitIconStatus.UNAVAILABLE);
		this.SetUnitIconStatus (iconStatus);

		gameObject.SetActive (status);
	}
	
	public void SetUnitIconStatus (BtnUnitIconHandler.UnitIconStatus status)
	{
		
		currentIconStatus = status;
		
		// Being inactive overrides any requested status.
		if (!currentActiveStatus) {
			currentIconStatus = BtnUnitIconHandler.UnitIconStatus.UNAVAILABLE;
		}
		
		if (buttonHandler != null) {
			buttonHandler.changeUnitIconStatus (currentIconStatus);
		}
		
		// Checks the requested status rather than the stored one, so a SELECTED request on an
		// inactive cell keeps its number while it shows UNAVAILABLE.
		if (status != BtnUnitIconHandler.UnitIconStatus.SELECTED) {
			SetSelectedNumber (0);
		}
	}

	
	public void Remove ()
	{
		if (currentIcon != null) {
			// Hands the icon back to the pool; UpdateUnit calls this before it loads the new icon.
			UnitIconRuntimePool.DespawnUnitIcon (currentIcon);
		}
	}
	
	public void UpdateUnit (DataUnitList.DataUnitItem data)
	{
		UnitData = data;
		
		Remove ();
		LoadIcon ();
	}
	
	public void SetSortField (string sortField)
	{
		currentSortField = sortField;
		if (iconHandler != null) {
			iconHandler.SetSortData (currentSortField, UnitData);
		}
	}
	
	public void SetInParty (bool status)
	{
		UnitData.inParty = status;
		if (iconHandler != null) {
			iconHandler.SetParty (status);
		}
	}
	
	public void SetSelectedNumber (int num)
	{
		currentSelectedNumber = num;
		if (iconHandler != null) {
			iconHandler.SelectedNumber = currentSelectedNumber;
		}
	}
	
	public void ShowSkillExpUpIcon (bool state)
	{
		if (iconHandler != null) {
			iconHandler.SetSkillExpUpIcon(state);
		}
	}
	
	public void UpdateIconExtra ()
	{
		if (iconHandler != null) {
			iconHandler.SetExtraIcon (UnitData);
		}
	}
	
	private void LoadIcon ()
	{
		// The icon is parented under this cell and passed to IconCallBack when it is ready.
		UnitIconRuntimePool.GetUnitIcon (UnitData.unit_id, UnitData.unit_level, transform, Vector3.zero, Vector3.one, IconCallBack);
	}
	
	private void AddCollider()
	{
		var boxCol = GetComponent<BoxCollider> ();
		if (boxCol == null) {
			boxCol = gameObject.AddComponent<BoxCollider> ();
		}
		
		boxCol.size = new Vector3 (115, 115, 0);
		
		gameObject.AddComponent<NEDUIDragCamera>();
		
		// Uses the active state at Init time, which is true unless SetActive(false) ran first.
		boxCol.enabled = currentActiveStatus;
	}

	private void SetIconHandler ()
	{
		var button = GetComponent<UIButton>();
		if(button == null) {
			button = gameObject.AddComponent<UIButton>();
		}
		
		buttonHandler = transform.GetComponent<BtnUnitIconHandler> ();
		if (buttonHandler == null) {
			buttonHandler = gameObject.AddComponent<BtnUnitIconHandler>();
		}
		
		buttonHandler.dataItem = UnitData;
		// Pushes the stored status to the button handler, which also runs again from IconCallBack.
		SetUnitIconStatus(currentIconStatus);
		
	}
	
	private void IconCallBack (Transform icon)
	{
		
		currentIcon = icon;
		
		iconHandler = icon.GetComponent<UnitIconHandler>();
		if (iconHandler != null) {
			
			iconHandler.UnitData = UnitData;
			
			// Run again so the button handler gets the current data and status now that the icon
			// exists.
			SetIconHandler();
			
			UpdateIconExtra();
			
			SetSortField( currentSortField );
			
			SetInParty( UnitData.inParty );

			// Points the shared data item at the live icon object.
			UnitData.gameObject = icon.gameObject;
			
		}
		
		// Applies the layer and visibility to the icon that has just arrived.
		SetActive (currentActiveStatus);
	
	}
	
	private void ChangeIconStatus()
	{
		var layer = (currentActiveStatus ? LayerMask.NameToLayer ("Default") : LayerMask.NameToLayer ("preparation"));
		
		if (currentIcon != null) {
			
			// アイコン本体のレイヤーを変更
			UITools.setLayer (currentIcon.gameObject, layer);

			currentIcon.gameObject.SetActive (currentActiveStatus);
		}
	}
}
