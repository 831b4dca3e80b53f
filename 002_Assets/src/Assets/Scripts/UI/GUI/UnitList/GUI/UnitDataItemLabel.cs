/*
 * Writes the reflected field value of the received object into the attached UILabel as plain text.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UnitDataItemLabel : DataItemGUIBase {
	protected UILabel uiLabel;

	protected override void OnAwake()
	{
		base.OnAwake();
		 uiLabel = GetComponent<UILabel>();
	}
	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		if(uiLabel == null)
		{
			Debug.LogError("UILable is not found on " + gameObject.name + ", parent: " +  transform.parent.name);
			return;
		}
		// Cleared first so a null field value leaves the label empty instead of showing the
		// previous item's text.
		uiLabel.text = string.Empty;
		if(fieldValue != null)
			uiLabel.text = fieldValue.ToString();
	}
	
}
