using System.Collections.Generic;

// 味方ユニットのマスタ一覧
[System.Serializable]
public class DataMasterUnitFriendly : LocalStorage<DataMasterUnitFriendly>
{
    public DataUnitBase[] items;
    public Dictionary<string, DataUnitBase> unitItems;

    /// <summary>
    /// ユニットIDをキーにした辞書を作る.
    /// </summary>
    public void init()
    {
        if (items == null)
        {
            return;
        }
        unitItems = new Dictionary<string, DataUnitBase>();
        foreach (DataUnitBase unit in items)
        {
            unitItems[unit.unit_id] = unit;
        }
        items = null;
    }
}
