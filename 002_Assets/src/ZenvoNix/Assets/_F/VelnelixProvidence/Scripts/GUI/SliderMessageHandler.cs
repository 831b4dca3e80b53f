/*
 * Passes a SliderGoalValue from an object message to the SliderHandler, which animates toward
 * goalValue divided by maxValue.
 */
using UnityEngine;


[RequireComponent (typeof(SliderHandler))]
public class SliderMessageHandler : MessageOptionBaseHandler {

	private SliderHandler sliderHandler;
	
	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener(messageName, gameObject, "setSliderGoalValue"));
		
		sliderHandler = GetComponent<SliderHandler>();
	}
	
	protected void OnDestroy() {
		Messenger.RemoveListener(messageName, gameObject);
	}
	
	protected virtual void setSliderGoalValue(ObjectMessage objMsg) {
		// obj must be a SliderGoalValue, or the cast throws.
		SliderGoalValue sliderGoal = (SliderGoalValue)objMsg.obj;
		if (sliderHandler != null) {
			sliderHandler.SetGoalValue(sliderGoal.goalValue, sliderGoal.maxValue);
		}
	}
}

/// <summary>
/// Raw value and maximum. The division into a 0 to 1 range happens in SliderHandler.
/// </summary>
public class SliderGoalValue {
	public float goalValue;
	public float maxValue;
}
