using System.Collections.Generic;

namespace RankData{

	/// <summary>
	/// One ranking entry. Field names are the JSON keys Newtonsoft binds to, so renaming a field
	/// silently drops its value.
	/// </summary>
	public class Person{
		/// <summary>
		/// 順位
		/// </summary>
		public int rank;

		/// <summary>
		/// プレイヤーID
		/// </summary>
		public long member_id;

		/// <summary>
		/// プレイヤーレベル
		/// </summary>
		public int member_level;

		/// <summary>
		/// メダルレベル（証レベル）
		/// </summary>
		public int honor_level;

		/// <summary>
		/// プレイヤー名
		/// </summary>
		public string member_name;

		/// <summary>
		///  プレイヤーのコメント 
		/// </summary>
		public string member_description;

		/// <summary>
		///  カードユニットID  
		/// </summary>
		public int unit_id;

		/// <summary>
		///  ユニットレベル  
		/// </summary>
		public int unit_level;

		/// <summary>
		///  勝利数  
		/// </summary>
		public int won_count;

		/// <summary>
		///  敗戦数  
		/// </summary>
		public int lost_count;
	}

	/// <summary>
	/// The counts are strings here but ints in Person, so parse them before comparing or adding.
	/// </summary>
	public class MyInfo{
		/// <summary>
		/// 勝利数
		/// </summary>
		public string won_count;

		/// <summary>
		/// 敗戦数
		/// </summary>
		public string lost_count;
	}
}

/// <summary>
/// Saved in PlayerPrefs under "LocalStorageKey_DataRanking", which is built from this type's name.
/// </summary>
public class DataRanking : LocalStorage<DataRanking> {

	/// <summary>
	/// 表示内容
	/// </summary>
	public List<RankData.Person> items;
}
