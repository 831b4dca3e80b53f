/// <summary>
/// サポーター選択のユニットリストのフィルタとソートの情報
/// </summary>
public class SupporterFilterAndSortLoader
	: FilterAndSortLoader
{
	private const string SUPPORTER_UNIT_FILTER = "Supporter.UnitFilterField";
	private const string SUPPORTER_UNIT_SORT   = "Supporter.UnitSort";

	/// <summary>
	/// Reads the supporter keys instead of the base ones; unlike the base Load, a missing sort key
	/// sets sortFieldName to unit_level rather than keeping the current value, so a Cancel before
	/// any save also returns to unit_level.
	/// </summary>
	public override void Load()
	{
		if (UnityEngine.PlayerPrefs.HasKey(SUPPORTER_UNIT_FILTER))
		{
			filterFieldName = UnityEngine.PlayerPrefs.GetString(SUPPORTER_UNIT_FILTER);
		}
		if (UnityEngine.PlayerPrefs.HasKey(SUPPORTER_UNIT_SORT))
		{
			sortFieldName = UnityEngine.PlayerPrefs.GetString(SUPPORTER_UNIT_SORT);
		}
		else
		{
			sortFieldName = "unit_level";
		}
	}

	public override void Save()
	{
	    UnityEngine.PlayerPrefs.SetString(SUPPORTER_UNIT_FILTER, filterFieldName);
	    UnityEngine.PlayerPrefs.SetString(SUPPORTER_UNIT_SORT, sortFieldName);
	}
}
