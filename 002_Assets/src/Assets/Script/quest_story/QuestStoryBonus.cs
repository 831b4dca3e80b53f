/*
 * Looks up stage bonuses and builds their icons. GetBonus loads the bonus table from local storage
 * on first use. It returns the first row matching story, area and stage whose span computed from
 * end_at is positive, or null. The sprite helpers map a BonusType to an icon name and instantiate
 * the Bonus prefab under a parent.
 */
using System;
using UnityEngine;
using Velnelix.ServerAccess;
using Velnelix.ServerResponse;

public static class QuestStoryBonus
{
	private static DataQuestBonus dataBonus ;

	public static DataQuestBonus.Rows GetBonus(int story,int area,int stage)
	{
		// Cached in the static field after the first call, so later calls reuse the same table.
		if (dataBonus == null) {
			dataBonus = LocalStorage<DataQuestBonus>.LoadFromJson();
		}

		DataQuestBonus.Rows container = null;
		
		foreach (DataQuestBonus.Rows row in dataBonus.item.rows) {
			if (row.story_id == story && row.area_id == area && row.stage_id == stage) {
				// A matching row with a non-positive span is skipped, so a later matching row can
				// still be returned.
				if(TimeSpanTool.Compute(row.end_at).Ticks>0L)
				{
					container = row;
					break;
				}
			}
		}
		
		return container;
	}
	
	public static string GetBonusSpriteName(int type)
	{
		return GetBonusSpriteName((BonusType)type);
	}

	public static string GetBonusSpriteName(BonusType type)
	{
		switch (type)
		{
		case BonusType.EXP:
			return "quest_icon_expup";

		case BonusType.MONEY:
			return "quest_icon_money";

		case BonusType.REWARD:
			return "quest_icon_dropup";

		case BonusType.STAMINA:
			return "quest_icon_stdown";
		}
		// NONE, and any value without a case, gives an empty sprite name.
		return string.Empty;
	}

	public static Transform GetNewBonusGameObject(int type, Transform parent, Vector3 position)
	{
		GameObject texutreObj = UnityEngine.Object.Instantiate(Resources.Load("Prefab/quest/Bonus")) as GameObject;
		texutreObj.transform.parent = parent;
		texutreObj.transform.localScale = Vector3.one;
		texutreObj.transform.localPosition = position;
		// Takes the parent's layer so the icon is drawn with the rest of that UI.
		texutreObj.layer = parent.gameObject.layer ;
		
		UISprite sprite = texutreObj.GetComponent<UISprite>();
		sprite.spriteName = GetBonusSpriteName(type);
		sprite.MakePixelPerfect();

		return texutreObj.transform;
	}
}
