/*
 * Feeds a ZeldaHPGenerator from the received unit: the unit's maxRarity becomes the maximum, and
 * the reflected field value, parsed as an integer, becomes the current amount.
 */
using UnityEngine;

[RequireComponent(typeof(ZeldaHPGenerator))]
public class UnitDataZeldaHP : DataItemGUIBase 
{
	private ZeldaHPGenerator zeldaHPGenerator;
	
	protected override void OnAwake()
	{
		base.OnAwake();
		zeldaHPGenerator = GetComponent<ZeldaHPGenerator>();
	}
	
	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		if(zeldaHPGenerator == null)
		{
			Debug.LogError("UILable is not found on " + gameObject.name + ", parent: " +  transform.parent.name);
			return;
		}		
		// The cast needs the message object to be a DataUnitBase, or it throws
		// InvalidCastException.
		DataUnitBase unitData = (DataUnitBase)objMsg.obj;
		if(fieldValue != null)
		{
			zeldaHPGenerator.SetMaxHP(unitData.maxRarity);
			zeldaHPGenerator.SetHP(int.Parse(fieldValue.ToString()));
		}	
	}
}
