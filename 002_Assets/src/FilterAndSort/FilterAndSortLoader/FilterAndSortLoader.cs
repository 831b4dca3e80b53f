/// <summary>
/// プレイヤのユニットリストのフィルタとソートの情報
/// </summary>
public class FilterAndSortLoader
{
	/// <summary>
	/// PlayerPrefs keys for the player's unit list; SupporterFilterAndSortLoader reads and writes
	/// its own keys, so the two lists keep separate settings.
	/// </summary>
	public const string PLAYERPREFS_UNIT_FILTER = "UnitFilterField";
	public const string PLAYERPREFS_UNIT_SORT   = "DefaultSortField";

	public const string FILTER_FIELD_NAME_DEFAULT = "None";
	public const string SORT_FIELD_NAME_DEFAULT = "member_unit_id";

	/// <summary>
	/// These defaults stay in effect while PlayerPrefs has no saved key, because Load only
	/// overwrites a field whose key exists.
	/// </summary>
	protected string _filterFieldName = FILTER_FIELD_NAME_DEFAULT;
	protected string _sortFieldName   = SORT_FIELD_NAME_DEFAULT;

	public virtual string filterFieldName
	{
		get
		{
			return _filterFieldName;
		}

		set
		{
			_filterFieldName = value;
		}
	}

	public virtual string sortFieldName
	{
		get
		{
			return _sortFieldName;
		}

		set
		{
			_sortFieldName = value;
		}
	}

	/// <summary>
	/// 各変数を更新する。
	/// </summary>
	public FilterAndSortLoader()
	{
		// Load is virtual, so an override such as SupporterFilterAndSortLoader.Load runs here,
		// before any subclass constructor body; its keys are constants and already usable.
		Load();
	}

	/// <summary>
	/// プレイヤのユニットリスト表示に関する設定をPlayerPrefs(ユーザー別に保存している)から取得する
	/// </summary>
	public virtual void Load()
	{
		if (UnityEngine.PlayerPrefs.HasKey(PLAYERPREFS_UNIT_FILTER))
		{
			filterFieldName = UnityEngine.PlayerPrefs.GetString(PLAYERPREFS_UNIT_FILTER);
		}
		if (UnityEngine.PlayerPrefs.HasKey(PLAYERPREFS_UNIT_SORT))
		{
			sortFieldName = UnityEngine.PlayerPrefs.GetString(PLAYERPREFS_UNIT_SORT);
		}
	}

	public virtual void Save()
	{
	    UnityEngine.PlayerPrefs.SetString(PLAYERPREFS_UNIT_FILTER, filterFieldName);
	    UnityEngine.PlayerPrefs.SetString(PLAYERPREFS_UNIT_SORT, sortFieldName);
	}
}
