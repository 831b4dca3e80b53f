/*
 * Tweens a UISlider's value from its current value to a target over a duration, using the same
 * per-frame loop as the label handler. Begin reuses or adds the component, Update advances the
 * clock and interpolates, and End stops the tween and calls the optional callback.
 */
using UnityEngine;

public class SliderAnimHandler : MonoBehaviour 
{
	public UISlider slider;
	public float orgValue;
	public float newValue;
	public float finalValue;
	public float duration;
	public System.Action callbackOnFinished;
	
	protected float passedTime;
	protected bool isPlaying;
	
	public static SliderAnimHandler Begin(UISlider slider, float newValue, float duration, System.Action callbackOnFinished = null)
	{
		SliderAnimHandler handler = slider.gameObject.GetComponent<SliderAnimHandler>();
		if (handler == null) {
			handler = slider.gameObject.AddComponent<SliderAnimHandler>();
		}
		
		handler.slider = slider;
		handler.newValue = newValue;
		handler.duration = duration;
		// The start value is captured at Begin, so calling Begin again mid-tween continues from
		// wherever the slider currently is.
		handler.orgValue = handler.slider.value;
		handler.callbackOnFinished = callbackOnFinished;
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

			// For example, going from 0.2 to 0.8 over 0.3 s reads 0.4 at 0.1 s. On the finishing
			// frame End runs first, then the clamped fraction of 1 writes exactly newValue.
			Show(Mathf.Lerp(orgValue, newValue, passedTime / duration));
		}
	}
	
	protected virtual void Show(float curValue)
	{
		slider.value = curValue;
	}
}
