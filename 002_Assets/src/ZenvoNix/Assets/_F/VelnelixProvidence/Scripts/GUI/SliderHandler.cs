/**
 * SliderHandler.cs
 * 
 **/
 
using UnityEngine;

[RequireComponent (typeof(UISlider))]
public class SliderHandler : MonoBehaviour {
	
	/// <summary>
	/// The value the current slide starts from.
	/// </summary>
	private float startSliderValue;
	/// <summary>
	/// Slide progress from 0 to 1. It grows by deltaTime times speed.
	/// </summary>
	private float duration;
	
	public bool smoothSliding = true;
	public float goalValue = 1.0f;
	public float speed = 1.0f;
	
	protected UISlider uiSlider;
	
	void Awake() {
		uiSlider = GetComponent<UISlider>();
	}
	
	public void SetGoalValue(float normalizedValue){
		InitSlider(normalizedValue);
	}
	
	public void SetGoalValue(float goalVal, float maxVal){
		// Values like 30 and 120 give 0.25. A maxVal of 0 yields Infinity or NaN.
		float normalizedValue = goalVal / maxVal;
		
		InitSlider(normalizedValue);
	}
	
	/// <summary>
	/// Restarts the interpolation from where the slider is now.
	/// </summary>
	private void InitSlider(float normalizedValue) {
		duration = 0;
		startSliderValue = uiSlider.value;
		goalValue = normalizedValue;
	}
	
	/// <summary>
	/// Jumps straight to the value with no slide and sets every child sprite's alpha to 1.
	/// </summary>
	public void ResetSlider(float defaultValue = 1.0f){
		goalValue = defaultValue;
		uiSlider.value = defaultValue;
		
		UISprite[] slider_components = GetComponentsInChildren<UISprite>();
		foreach (UISprite slider_component in slider_components) {
			slider_component.color = new Color(slider_component.color.r, slider_component.color.g, slider_component.color.b, 1.0f);
		}
	}
	
	void Update() {
		if (uiSlider.value != goalValue) {
			// A slide lasts 1/speed seconds. For example, speed 2 takes 0.5 seconds.
			duration += Time.deltaTime * speed;
			
			if (!smoothSliding) {
				duration = 1;
			}
			
			// Mathf.Lerp clamps progress to 1, so the value stops at the goal.
			uiSlider.value = Mathf.Lerp(startSliderValue, goalValue, duration);
		}
		else if (uiSlider.value > 0 && uiSlider.value < 0.01f) {
			uiSlider.value = 0.01f;
			goalValue = uiSlider.value;
		}
	}
}
