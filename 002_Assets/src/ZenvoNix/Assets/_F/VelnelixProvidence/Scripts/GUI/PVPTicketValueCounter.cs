/*
 * Counts PVP tickets with a fixed maximum of 3. The current count comes from the timestamp string
 * and is truncated to an int for the HP-style display. maxValue is not used.
 */
using UnityEngine;

public class PVPTicketValueCounter : ValueCounter {
	
	public ZeldaHPGenerator zeldaHPGenerator;
	
	protected override int getMaxValue (DataMemberMe.Item data)
	{
		return 3;
	}
	
	protected override int getCurrentValue (string countAt, int maxValue)
	{
		return VELNELIX.FORMULA.getTicketCount(countAt);
	}
	
	protected override void setValue (float currentValue, float maxValue)
	{
		zeldaHPGenerator.SetHP((int)currentValue);
	}
}
