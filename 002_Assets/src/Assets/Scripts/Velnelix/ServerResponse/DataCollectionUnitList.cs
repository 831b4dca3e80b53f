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
        // Each listed id starts at state 1. Items must be non-null, and a duplicate id makes
        // Dictionary.Add throw.
        for (int i = 0; i < items.Length; i++)
        {
            dataItems.Add(items[i], 1);
        }

        items = null;
    }

    public void Add(string unitId, bool autoSave = true, bool isFetchedDetail = false)
    {
        // 1: the unit is in the collection; 2: its detail has been fetched too
        int state = isFetchedDetail ? 2 : 1;
        int current;
        // State only rises, so 1 can become 2 but 2 never drops back to 1. An unchanged entry
        // skips the save.
        if (!dataItems.TryGetValue(unitId, out current) || current < state)
        {
            dataItems[unitId] = state;
            if (autoSave)
                save();
        }
    }
}
