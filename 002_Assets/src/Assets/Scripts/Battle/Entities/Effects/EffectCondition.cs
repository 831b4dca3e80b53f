/*
 * Plain data for one condition: field, comparator, values, value unit.
 */
namespace Pelsaza.Battle
{
	public abstract class EffectCondition
	{
		public string field;
		public string comparator;
		public string[] value;
		public string value_unit;
	}
}
