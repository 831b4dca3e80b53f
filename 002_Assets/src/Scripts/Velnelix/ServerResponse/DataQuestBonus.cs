/*
 * Models quest stage bonus rows kept through LocalStorage, each tying a story, area and stage to a
 * bonus type and id, with start and end times as strings.
 */
using UnityEngine;

namespace Velnelix.ServerResponse
{
	public class DataQuestBonus : LocalStorage<DataQuestBonus>
	{
		public Item item;

		public class Item
		{
			public Rows[] rows;
		}

		[SerializeField]
		public class Rows
		{
			public int story_id;
			public int area_id;
			public int stage_id;
			public int quest_stage_bonus_type;
			public int quest_stage_bonus_id;
			public string start_at;
			public string end_at;

			public override string ToString()
			{
				// Lists the bonus id before the bonus type, unlike the order of the fields.
				return string.Format(
				"[Rows][story_id={0}][area_id={1}][stage_id={2}][quest_stage_bonus_id={3}][quest_stage_bonus_type={4}][start_at={5}][end_at={6}]",
				story_id, area_id, stage_id, quest_stage_bonus_id, quest_stage_bonus_type, start_at, end_at);		
			}
		}
	}
}
