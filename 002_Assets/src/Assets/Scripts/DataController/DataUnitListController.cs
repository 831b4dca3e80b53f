using UnityEngine;
using System.Collections;

/// <summary>
/// Read-only access to the player's unit list in CommData.UnitList, keyed by member unit id.
/// </summary>
public class DataUnitListController
{

    public DataUnitListController ()
	{
	}

    protected DataUnitList dataUnitList{
        get{return CommData.UnitList;}
    }

    /// <summary>
    /// Returns null, rather than throwing, when the id is absent.
    /// </summary>
    public DataUnitList.DataUnitItem Get (string memberUnitId)
	{
		if (IsContains (memberUnitId)) {
			return this.dataUnitList.unitItems [memberUnitId];
		}

		return null;
	}

	public bool IsContains (string memberUnitId)
	{
		return this.dataUnitList.unitItems.ContainsKey (memberUnitId);
	}

    /// <summary>
    /// Enumerates the dictionary's values, so a foreach over this controller yields DataUnitItem
    /// objects.
    /// </summary>
    public IEnumerator GetEnumerator ()
	{
        return (IEnumerator)this.dataUnitList.unitItems.Values.GetEnumerator ();
	}
}
