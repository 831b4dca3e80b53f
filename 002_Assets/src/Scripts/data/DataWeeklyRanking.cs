/*
 * Stores one weekly ranking: ranked persons, the period's first and last day, and own record.
 */
using System.Collections.Generic;

public class DataWeeklyRanking : LocalStorage<DataWeeklyRanking> {
	public WeeklyRank item;

	public class WeeklyRank{
		public List<RankData.Person> persons;

		public string first_day;

		public string last_day;

		public RankData.MyInfo my_info;
	}
}
