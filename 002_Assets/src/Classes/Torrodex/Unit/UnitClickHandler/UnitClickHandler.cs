/*
 * Abstract base for unit click handling: it listens for unit list messages, records which unit was
 * clicked or pressed, and leaves the reaction to the subclass coroutine in unitOnClick.
 */
using UnityEngine;
using System.Collections;

using Velnelix.ServerResponse;

public abstract class UnitClickHandler :  MessageBehaviour
{
	public ShowUnit apiShowUnit;
	/// <summary>
	/// clickedUnitDataItem is the item a subclass acts on, and a subclass may replace it or set it
	/// to null; clickedItemForData is the unit that protect toggling targets.
	/// </summary>
	protected object clickedUnitDataItem;
	protected DataUnitList.DataUnitItem clickedItemForData;

	protected override void OnAwake()
	{
		Messenger.RegisterListener(new Listener("UnitList.Clicked", this.gameObject, "unitClicked"));
		Messenger.RegisterListener(new Listener("UnitList.SetPressedUnitData", this.gameObject, "setPressedUnitData"));
		Messenger.RegisterListener(new Listener("UnitList.SetProtected", this.gameObject, "setProtected"));
	}

	protected virtual void OnDestroy() {
		Messenger.RemoveListener("UnitList.Clicked", this.gameObject);
		Messenger.RemoveListener("UnitList.SetPressedUnitData", this.gameObject);
		Messenger.RemoveListener("UnitList.SetProtected", this.gameObject);
	}
	
	protected abstract IEnumerator unitOnClick();

	private void unitClicked(ObjectMessage objMsg){
		 clickedUnitDataItem = objMsg.obj;
		// The message object must be a DataUnitList.DataUnitItem, or this cast throws
		// InvalidCastException.
		DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
		 this.clickedItemForData = unit;
		StartCoroutine(unitOnClick());
	}

	private void setProtected(Message m) {
		// Flips "1" to "0" and any other value to "1"; clickedItemForData must already hold a unit
		// from a click or a press.
		clickedItemForData.on_protect = clickedItemForData.on_protect == "1" ? "0" : "1";
		Messenger.SendToListeners(new ObjectMessage("UnitList.RequestSetProtected",clickedItemForData));
	}

	private void setPressedUnitData (ObjectMessage objMsg){
		DataUnitList.DataUnitItem unit = (DataUnitList.DataUnitItem)objMsg.obj;
		clickedItemForData = unit;
	}
}
