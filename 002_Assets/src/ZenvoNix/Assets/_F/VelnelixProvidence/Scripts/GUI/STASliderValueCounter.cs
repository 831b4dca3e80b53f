/*
 * Drives a slider from stamina: the maximum comes from the data, and the current value from the
 * timestamp and that maximum.
 */
using UnityEngine;

public class STASliderValueCounter : ValueCounter {
	
	public SliderHandler sliderHandler;
	
	protected override int getMaxValue(DataMemberMe.Item data) {
		// fieldNameOfMaxValue must name a public field whose text parses as an int, or this
		// throws.
		return int.Parse( data.GetType().GetField(fieldNameOfMaxValue).GetValue(data).ToString() );
	}
	
	protected override int getCurrentValue(string countAt, int maxValue) {
		return VELNELIX.FORMULA.getCurrentSt(countAt, maxValue);
	}
	
	protected override void setValue(float currentValue, float maxValue) {
		sliderHandler.SetGoalValue(currentValue, maxValue);
	}
}
