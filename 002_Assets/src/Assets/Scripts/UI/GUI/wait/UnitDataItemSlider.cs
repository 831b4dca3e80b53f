/*
 * Sets the attached UISlider's value from the reflected field; the unboxing cast requires a boxed
 * float exactly, so an int value throws.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class UnitDataItemSlider : DataItemGUIBase {
	
	protected UISlider self;
	
	protected override void OnAwake()
	{
		base.OnAwake();
		self = GetComponent<UISlider>();
	}
	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		if(self == null)
		{
			return;
		}
		if(fieldValue != null)
		{
			self.value = (float)fieldValue;
		}
	}
	
	
}
