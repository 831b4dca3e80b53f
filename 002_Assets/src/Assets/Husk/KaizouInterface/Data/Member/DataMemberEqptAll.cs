using System.Collections.Generic;

using Newtonsoft.Json;

// 会員の所持装備品一覧
[System.Serializable]
public class DataMemberEqptAll : LocalStorage<DataMemberEqptAll>
{
    public Item item;

    [System.Serializable]
    public class Item
    {
        public List<MemberEqptBase> weapon = new List<MemberEqptBase>();     // 武器
        public List<MemberEqptBase> armor = new List<MemberEqptBase>();      // 防具
        public List<MemberEqptBase> accessory = new List<MemberEqptBase>();  // アクセサリ
    }

    // 会員の所持装備品
    [System.Serializable]
    public class MemberEqptBase
    {
        public string member_equipment_id;              // 会員装備id
        public string equipment_code;                   // 装備品コード
        public string member_unit_id;                   // 装備しているユニットの会員ユニットid(0:未装備)
        public CommTypes.EnumEqptType equipment_type;   // 装備種類
    }

    /// <summary>
    /// 種類ごとのリストを取得する.
    /// </summary>
    private List<MemberEqptBase> getList(CommTypes.EnumEqptType eqptType)
    {
        switch (eqptType)
        {
        case CommTypes.EnumEqptType.Weapon:
            return item.weapon;
        case CommTypes.EnumEqptType.Armor:
            return item.armor;
        case CommTypes.EnumEqptType.Accessory:
            return item.accessory;
        }
        return null;
    }

    /// <summary>
    /// 種類ごとの所持数.
    /// </summary>
    public int getEqptCount(CommTypes.EnumEqptType eqptType)
    {
        List<MemberEqptBase> list = getList(eqptType);
        return (list == null) ? 0 : list.Count;
    }

    /// <summary>
    /// 種類とリスト内の位置から装備品を取得する.
    /// </summary>
    public MemberEqptBase getEqpt(CommTypes.EnumEqptType eqptType, int index)
    {
        List<MemberEqptBase> list = getList(eqptType);
        if (list == null || index < 0 || index >= list.Count)
        {
            return null;
        }
        return list[index];
    }

    /// <summary>
    /// 会員装備idから装備品を取得する.
    /// </summary>
    public MemberEqptBase getEqpt(string memberEqptId)
    {
        foreach (List<MemberEqptBase> list in new List<MemberEqptBase>[] { item.weapon, item.armor, item.accessory })
        {
            if (list == null)
            {
                continue;
            }
            foreach (MemberEqptBase eqpt in list)
            {
                if (eqpt.member_equipment_id == memberEqptId)
                {
                    return eqpt;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// ユニットが装備している装備品を取得する.
    /// </summary>
    public MemberEqptBase getEqptByUnitId(CommTypes.EnumEqptType eqptType, string memberUnitId)
    {
        List<MemberEqptBase> list = getList(eqptType);
        if (list == null)
        {
            return null;
        }
        foreach (MemberEqptBase eqpt in list)
        {
            if (eqpt.member_unit_id == memberUnitId)
            {
                return eqpt;
            }
        }
        return null;
    }
}
