using System.Collections.Generic;

// ユニットのマスタ一覧(味方・敵に共通)
[System.Serializable]
public class DataMasterUnits<T> : LocalStorage<T>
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
