using System.Collections.Generic;

// 名誉マスタ
[System.Serializable]
public class DataMasterHonorList : LocalStorage<DataMasterHonorList>
{
    public Dictionary<int, Item> items;

    // 名誉レベル
    [System.Serializable]
    public class Item
    {
        public int honor_level;     // 名誉レベル
        public string name;         // 称号
        public int pvp_exp;         // 必要なバトルポイント
        public Reward rewards;      // 到達報酬
    }

    // 到達報酬
    [System.Serializable]
    public class Reward
    {
        public int diamond;
        public int money;
        public string unit_id;
        public string weapon_code;
        public string armor_code;
        public string accessory_code;
    }

    /// <summary>
    /// 名誉レベルの昇順に並べる.
    /// </summary>
    public void init()
    {
        if (items == null)
        {
            return;
        }
        List<Item> list = new List<Item>(items.Values);
        list.Sort(delegate(Item x, Item y)
        {
            return x.honor_level - y.honor_level;
        });
        items = new Dictionary<int, Item>();
        foreach (Item item in list)
        {
            items[item.honor_level] = item;
        }
    }

    /// <summary>
    /// 名誉レベルの称号を取得する.
    /// </summary>
    public static string GetDisplayName(int honorLevel)
    {
        DataMasterHonorList honorList = CommData.HonorList;
        Item item = null;
        if (honorList != null && honorList.items != null && honorList.items.TryGetValue(honorLevel, out item))
        {
            return item.name;
        }
        return string.Empty;
    }
}
