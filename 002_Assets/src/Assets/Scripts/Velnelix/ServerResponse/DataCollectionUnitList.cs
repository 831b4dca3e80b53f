using System.Collections.Generic;

public class DataCollectionUnitList : LocalStorage<DataCollectionUnitList>
{
    public string[] items;

    public Dictionary<string, int> dataItems = new Dictionary<string, int>();

    /// <summary>
    /// Convert items list to dataItems list
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < items.Length; i++)
        {
            dataItems.Add(items[i], 1);
        }

        items = null;
    }

    public void Add(string unitId, bool autoSave = true)
    {
        if (! (dataItems.ContainsKey(unitId)))
        {
            dataItems.Add(unitId, 1);
            if (autoSave)
                save();
        }
    }
}
