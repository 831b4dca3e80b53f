/*
 * Builds a slider goal from any object by reading two named public members through reflection. A
 * field is looked up before a property of the same name, and each value goes through ToString and
 * float.Parse. For example, a field holding 30 and a property holding 120 give goal 30 and max
 * 120, which SliderHandler turns into 0.25. If either member is missing, the message is dropped
 * without any change.
 */
using UnityEngine;
using System;
using System.Reflection;

[RequireComponent (typeof(SliderHandler))]
public class DataObjectSliderMessageHandler : SliderMessageHandler {
	
	public string goalValueField;
	public string maxValueField;
	
	protected override void setSliderGoalValue(ObjectMessage objMsg) {
		
		SliderGoalValue sliderGoal = new SliderGoalValue();
		
		Type type = objMsg.obj.GetType();
		if (type.GetField(goalValueField) != null) {
			sliderGoal.goalValue = float.Parse( type.GetField(goalValueField).GetValue(objMsg.obj).ToString() );
		}
		else if (type.GetProperty(goalValueField) != null) {
			sliderGoal.goalValue = float.Parse( type.GetProperty(goalValueField).GetValue(objMsg.obj, null).ToString() );
		}
		else {
			return;
		}
		
		if (type.GetField(maxValueField) != null) {
			sliderGoal.maxValue = float.Parse( type.GetField(maxValueField).GetValue(objMsg.obj).ToString() );
		}
		else if (type.GetProperty(maxValueField) != null) {
			sliderGoal.maxValue = float.Parse( type.GetProperty(maxValueField).GetValue(objMsg.obj, null).ToString() );
		}
		else {
			return;
		}
		
		// The base method reads only obj, so the message name is left empty.
		base.setSliderGoalValue(new ObjectMessage(string.Empty, sliderGoal));
	}
}
