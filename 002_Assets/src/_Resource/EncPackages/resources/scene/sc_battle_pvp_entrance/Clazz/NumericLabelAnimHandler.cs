/*
 * Animates a UILabel from one integer to another over a set duration. Begin attaches the component
 * or reuses the existing one, and Play resets the clock. Each Update interpolates and writes the
 * floored value until the time runs out, then fires the optional callback once.
 */
using UnityEngine;

public class NumericLabelAnimHandler : MonoBehaviour 
{
	public UILabel label;
	public int orgValue;
	public int newValue;
	public float duration;
	public System.Action callbackOnFinished;
	
	protected bool isPlaying;
	protected float passedTime;
	
	public static NumericLabelAnimHandler Begin(UILabel label, int newValue, float duration, System.Action callbackOnFinished = null)
	{
		NumericLabelAnimHandler handler = label.gameObject.GetComponent<NumericLabelAnimHandler>();
		if (handler == null) {
			handler = label.gameObject.AddComponent<NumericLabelAnimHandler>();
		}
		
		handler.label = label;
		handler.newValue = newValue;
		handler.duration = duration;
		handler.callbackOnFinished = callbackOnFinished;
		// The start value comes from the label's current text, so the label must hold a plain
		// integer or int.Parse throws.
		handler.orgValue = int.Parse(handler.label.text);
		handler.Play();
		
		return handler;
	}
	
	public void Play()
	{
		isPlaying = true;
		passedTime = 0;
	}
	
	private void Stop()
	{
		isPlaying = false;
	}
	
	private void End()
	{
		passedTime = duration;
		Stop();

		if (callbackOnFinished != null)
		{
			callbackOnFinished();
		}
	}
	
	private void Update()
	{
		if (isPlaying)
		{
			passedTime += Time.deltaTime;
			
			if (passedTime >= duration)
			{
				End();				
			}
			
			// Lerp clamps the fraction. For example, going from 10 to 20 over 0.3 s gives 15 at
			// 0.15 s. After End the fraction is 1, so the last write is exactly newValue, and it
			// happens after the callback has run.
			Show(Mathf.FloorToInt(Mathf.Lerp(orgValue, newValue, passedTime / duration)));
		}
	}
	
	protected virtual void Show(int curValue)
	{
		label.text = curValue.ToString();
	}
}
