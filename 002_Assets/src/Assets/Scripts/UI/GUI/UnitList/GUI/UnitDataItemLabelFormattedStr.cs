/*
 * Label variant that inserts the field value into formattedStr as argument {0}; for example
 * "Lv.{0}" with value 5 shows "Lv.5".
 */
using UnityEngine;

public class UnitDataItemLabelFormattedStr : UnitDataItemLabel {
	/// <summary>
	/// Only argument {0} is supplied, so an index above 0 in this string makes string.Format throw.
	/// </summary>
	public string formattedStr = "{0}";
	
	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		if(uiLabel == null)
		{
			Debug.LogError("UILable is not found on " + gameObject.name + ", parent: " +  transform.parent.name);
			return;
		}
		uiLabel.text = string.Empty;
		if(fieldValue != null)
			uiLabel.text = string.Format(formattedStr, fieldValue.ToString());
	}
}
