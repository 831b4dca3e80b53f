/*
 * Shows a positive count as a badge with its background, capped at a "+limit" text. A count of
 * zero or less hides both.
 */
using UnityEngine;


public class NumberLabelHandler : UnitDataItemLabel {
	
	public int limitNumber;
	public GameObject background;
	
	private void Start () {

		// A negative limit from the Inspector becomes its absolute value.
		limitNumber = Mathf.Abs(limitNumber);
		
	}
	
	protected override void SetGUI (ObjectMessage objMsg) {
		
		SetUsingFieldValue(objMsg);
		
		if (uiLabel == null) {
			Debug.LogError("UILable is not found on " + gameObject.name +", parent: "+ transform.parent.name);
			return;
		}
		
		if (fieldValue == null) {
			return;
		}
		
		string text = fieldValue.ToString();
		// The field text must be an integer, or int.Parse throws.
		int value = int.Parse(text);
		
		if (value > 0) {
			background.SetActive(true);
			// With limit 99, a count of 150 shows "+99". A limit of 0 means no cap.
			if (limitNumber > 0 && value > limitNumber) {
				text = "+"+ limitNumber;
			}
		}
		else {
			text = string.Empty;
			background.SetActive(false);
		}
		
		uiLabel.text = text;
	}
}
