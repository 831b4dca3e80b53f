using System;
using UnityEngine;

public static class CommTools
{
	private const string UNIT_BACKGROUND_ICON_PATH = "img/unit/frame_background_icon_";
	private const string UNIT_ELEMENT_ICON_PATH = "img/unit/frame_icon_";

	// ガチャで引いたユニットのデータを、マスターのユニット情報から作る
	public static DataUnitList.DataUnitItem GenerageUnitItem(string unitId, string memberUnitId, string skillCode, string leaderSkillCode, int unitGrowthType)
	{
		DataUnitList.DataUnitItem unitItem;
		if (CommData.CachedUnits.ContainsKey(unitId))
		{
			unitItem = CommData.CachedUnits[unitId].GetCopy();
		}
		else
		{
			unitItem = new DataUnitList.DataUnitItem();
			unitItem.unit_id = unitId;
		}
		unitItem.member_unit_id = memberUnitId;
		unitItem.skill_code = skillCode;
		unitItem.leader_skill_code = leaderSkillCode;
		unitItem.unit_growth_type = unitGrowthType;
		return unitItem;
	}

	public static T GetOrAddComponent<T>(GameObject gameObject) where T : Component
	{
		T component = gameObject.GetComponent<T>();
		if (component == null)
		{
			component = gameObject.AddComponent<T>();
		}
		return component;
	}

	// 画像サイズからアセットバンドル内の画像名の末尾を返す
	public static string IconSizeToImageName(UnitImageLoader.Size size)
	{
		return size.ToString().ToLower();
	}

	// IDが設定されていないかどうか
	public static bool IsIdEmpty(string id)
	{
		return string.IsNullOrEmpty(id) || id == "0";
	}

	public static T ParseEnum<T>(string value)
	{
		return (T)Enum.Parse(typeof(T), value, true);
	}

	// ユニットIDからスキンコードを取得する
	public static string UnitIdToSkinCode(string unitId)
	{
		DataUnitBase unit = null;
		if (CommData.CachedUnits.ContainsKey(unitId))
		{
			unit = CommData.CachedUnits[unitId];
		}
		else if (CommData.MasterUnitFriendly != null && CommData.MasterUnitFriendly.unitItems.ContainsKey(unitId))
		{
			unit = CommData.MasterUnitFriendly.unitItems[unitId];
		}

		if (unit == null || string.IsNullOrEmpty(unit.skin_code))
		{
			return unitId;
		}
		return unit.skin_code;
	}

	public static Sprite getUnitBackgroundSprite(CommTypes.EnumElemType elemType)
	{
		return loadSpriteFromResource(UNIT_BACKGROUND_ICON_PATH + (int)elemType);
	}

	public static Sprite getUnitElemIconSprite(CommTypes.EnumElemType elemType)
	{
		return loadSpriteFromResource(UNIT_ELEMENT_ICON_PATH + (int)elemType);
	}

	public static Sprite loadSpriteFromResource(string path)
	{
		Sprite sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
		if (sprite == null)
		{
			Debug.LogWarning("missing resources: " + path);
		}
		return sprite;
	}
}
