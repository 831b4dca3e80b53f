/*
 * Animates a label's number through the base class's timed interpolation, but writes each frame's
 * value into a format template, so fixed text around the number stays in place while the number
 * changes.
 */
using UnityEngine;

public class NumericFormatLabelAnimHandler : NumericLabelAnimHandler 
{
	public string formattedStr;
	
	/// <summary>
	/// Unlike the base Begin, the start value is passed in, so the label does not need to hold
	/// plain digits beforehand.
	/// </summary>
	public static NumericFormatLabelAnimHandler Begin(UILabel label, string formattedStr, int orgValue, int newValue, float duration, System.Action callbackOnFinished = null)
	{
		NumericFormatLabelAnimHandler handler = label.gameObject.GetComponent<NumericFormatLabelAnimHandler>();
		if (handler == null) {
			handler = label.gameObject.AddComponent<NumericFormatLabelAnimHandler>();
		}
		
		handler.label = label;
		handler.formattedStr = formattedStr;
		handler.orgValue = orgValue;
		handler.newValue = newValue;
		handler.duration = duration;
		handler.callbackOnFinished = callbackOnFinished;
		handler.Play();
		
		return handler;
	}
	
	protected override void Show(int curValue)
	{
		// The template needs a {0} placeholder for the current value.
		label.text = string.Format(formattedStr, curValue);
	}
}
