/*
 * Shows a unit data field as image digits by passing each message's field value, as text, to the
 * attached ImageNumberGenerator.
 */
using UnityEngine;

[RequireComponent(typeof(ImageNumberGenerator))]
public class UnitDataItemImageNumber : DataItemGUIBase 
{
	private ImageNumberGenerator imgNumGenerator;
	
	// Use this for initialization
	void Start () 
	{
		imgNumGenerator = GetComponent<ImageNumberGenerator>();
	}

	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		// fieldValue is set by the SetUsingFieldValue call just above, and imgNumGenerator stays
		// null until Start has run.
		imgNumGenerator.generate(fieldValue.ToString());		
	}
	
}
