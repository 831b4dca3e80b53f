/*
 * Shows a current value and its max in the sibling UILabel, switching to the MAX format when the
 * two are equal.
 */
using UnityEngine;

public class UnitDataItemLabelCurMaxFormattedHandler : DataItemGUICurMaxValue {
	protected UILabel uiLabel;
	public string normalFormattedStr = "{0}/{1}";
	public string maxFormattedStr = "[FF0000]MAX[-]/{1}";

	protected override void OnAwake(){
		base.OnAwake();
		this.uiLabel = GetComponent<UILabel>();
	}

	protected override void SetGUI(ObjectMessage objMsg){
		SetUsingFieldValue(objMsg);
		SetMaxValueField(objMsg);
		if(this.uiLabel == null){
			Debug.LogError("UILable is not found on "+this.gameObject.name+", parent: "+this.transform.parent.name);
			return;
		}
		// Clearing first leaves the label empty when either value is missing.
		this.uiLabel.text = string.Empty;
		if(fieldValue != null && maxValueField != null){
			string formattedStr = normalFormattedStr;
			// Both values must be boxed ints or the unboxing throws; 5 and 5 give
			// [FF0000]MAX[-]/5.
			if((int)fieldValue == (int)maxValueField){
				formattedStr = maxFormattedStr;
			}
			string valueStr = string.Format(formattedStr, fieldValue.ToString(), maxValueField.ToString());
			this.uiLabel.text = valueStr;
		}
	}
}
