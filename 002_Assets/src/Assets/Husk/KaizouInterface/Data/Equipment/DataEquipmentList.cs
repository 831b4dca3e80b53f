using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// 装備品マスタ一覧
[System.Serializable]
public class DataEquipmentList : LocalStorage<DataEquipmentList>
{
    public Item item;

    [System.Serializable]
    public class Item
    {
        public List<DataEquipmentBase.EqptBase> weapons = new List<DataEquipmentBase.EqptBase>();      // 武器
        public List<DataEquipmentBase.EqptBase> armors = new List<DataEquipmentBase.EqptBase>();       // 防具
        public List<DataEquipmentBase.EqptBase> accessories = new List<DataEquipmentBase.EqptBase>();  // アクセサリ
    }

    private Dictionary<string, DataEquipmentBase.EqptBase> weaponMap = new Dictionary<string, DataEquipmentBase.EqptBase>();
    private Dictionary<string, DataEquipmentBase.EqptBase> armorMap = new Dictionary<string, DataEquipmentBase.EqptBase>();
    private Dictionary<string, DataEquipmentBase.EqptBase> accessoryMap = new Dictionary<string, DataEquipmentBase.EqptBase>();

    /// <summary>
    /// サーバのjson（種類ごとに装備品コードをキーにした連想配列）を
    /// 種類ごとのリストの形に変換する.
    /// {"item":{"weapon":{"code":{...}},"armor":{...},"accessory":{...}}}
    /// → {"item":{"weapons":[{"eqpt_code":"code",...}],"armors":[...],"accessories":[...]}}
    /// </summary>
    public static string serverJsonToParsableJson(string json)
    {
        JObject root = JObject.Parse(json);
        JObject srcItem = root["item"] as JObject;
        JObject dstItem = new JObject();

        dstItem["weapons"] = toList(srcItem, "weapon");
        dstItem["armors"] = toList(srcItem, "armor");
        dstItem["accessories"] = toList(srcItem, "accessory");

        root["item"] = dstItem;
        return root.ToString(Formatting.None);
    }

    private static JArray toList(JObject srcItem, string key)
    {
        JArray list = new JArray();
        JObject eqpts = (srcItem == null) ? null : srcItem[key] as JObject;
        if (eqpts == null)
        {
            return list;
        }

        foreach (JProperty prop in eqpts.Properties())
        {
            JObject eqpt = prop.Value as JObject;
            if (eqpt == null)
            {
                continue;
            }
            eqpt["eqpt_code"] = prop.Name;
            list.Add(eqpt);
        }
        return list;
    }

    /// <summary>
    /// 種類の設定とコード検索用の辞書を作る.
    /// </summary>
    public void init()
    {
        initType(item.weapons, CommTypes.EnumEqptType.Weapon, weaponMap);
        initType(item.armors, CommTypes.EnumEqptType.Armor, armorMap);
        initType(item.accessories, CommTypes.EnumEqptType.Accessory, accessoryMap);
    }

    private void initType(List<DataEquipmentBase.EqptBase> eqpts, CommTypes.EnumEqptType eqptType, Dictionary<string, DataEquipmentBase.EqptBase> map)
    {
        map.Clear();
        if (eqpts == null)
        {
            return;
        }
        foreach (DataEquipmentBase.EqptBase eqpt in eqpts)
        {
            eqpt.eqptType = eqptType;
            map[eqpt.eqpt_code] = eqpt;
        }
    }

    public DataEquipmentBase.EqptBase getWeaponByCode(string code)
    {
        return findByCode(weaponMap, code);
    }

    public DataEquipmentBase.EqptBase getArmorByCode(string code)
    {
        return findByCode(armorMap, code);
    }

    public DataEquipmentBase.EqptBase getAccessoryByCode(string code)
    {
        return findByCode(accessoryMap, code);
    }

    /// <summary>
    /// 種類を指定して装備品を取得する.
    /// </summary>
    public DataEquipmentBase.EqptBase getDataByCode(CommTypes.EnumEqptType eqptType, string code)
    {
        switch (eqptType)
        {
        case CommTypes.EnumEqptType.Weapon:
            return getWeaponByCode(code);
        case CommTypes.EnumEqptType.Armor:
            return getArmorByCode(code);
        case CommTypes.EnumEqptType.Accessory:
            return getAccessoryByCode(code);
        }
        return null;
    }

    /// <summary>
    /// 全種類から装備品を取得する.
    /// </summary>
    public DataEquipmentBase.EqptBase getDataByCode(string code)
    {
        DataEquipmentBase.EqptBase eqpt = getWeaponByCode(code);
        if (eqpt == null)
        {
            eqpt = getArmorByCode(code);
        }
        if (eqpt == null)
        {
            eqpt = getAccessoryByCode(code);
        }
        return eqpt;
    }

    private static DataEquipmentBase.EqptBase findByCode(Dictionary<string, DataEquipmentBase.EqptBase> map, string code)
    {
        DataEquipmentBase.EqptBase eqpt = null;
        if (code != null)
        {
            map.TryGetValue(code, out eqpt);
        }
        return eqpt;
    }
}
