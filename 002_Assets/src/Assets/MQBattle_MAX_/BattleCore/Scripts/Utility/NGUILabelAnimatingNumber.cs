/*
 * Shows the base class's animated number as plain text in an NGUI label, and enables or disables
 * that label.
 */
using UnityEngine; 

public class NGUILabelAnimatingNumber : AnimatingNumber 
{
	public UILabel labelNumber;
	
    protected override void UpdateNumberText(int num)
	{
		labelNumber.text = num.ToString();
	}
	
	public override void EnableComponent(bool enable)
	{
		labelNumber.enabled = enable;
	}
}
