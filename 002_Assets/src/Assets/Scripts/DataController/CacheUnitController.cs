/*
 * Caches unit data by unit id in the shared CommData.CachedUnits dictionary. It can write the
 * whole dictionary as JSON to one PlayerPrefs key, and it tells UnitListManager about each entry
 * it adds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CacheUnitController
{
	protected string key = "velnelix_playerprefs_key_master_units_cache";
	
	protected Dictionary<string, DataUnitList.DataUnitItem> data 
	{
		get { return CommData.CachedUnits; }
	}
	
	public CacheUnitController ()
	{
	}
	
	public void Add (DataUnitList.DataUnitItem dataUnit, bool doSave = true, bool isUpdateExpire = false)
	{
		// an entry that has expired gives way to the newer data
		if (isUpdateExpire)
		{
			this.data.Remove (dataUnit.unit_id);
		}
		
		// Without isUpdateExpire, an id that is already cached is left unchanged: nothing is saved
		// and no change is reported.
		if (!IsContains (dataUnit.unit_id))
		{
			this.data.Add (dataUnit.unit_id, dataUnit);
			
			if (doSave)
			{
				Save ();
			}
			
			OnDataChanged (dataUnit.unit_id);
		}
	}
	
	public void Replace(DataUnitList.DataUnitItem dataUnit, bool doSave)
	{
		if (this.data.ContainsKey (dataUnit.unit_id))
		{
			this.data.Remove (dataUnit.unit_id);
		}
		
		Add (dataUnit, doSave);
	}
	
	public void Save ()
	{
		// Serializes the full dictionary each time, so one save covers every entry.
		string json = JsonTools.objToJson (this.data);
		
		PlayerPrefs.SetString (key, json);
	}

	
	public bool IsContains (string unitId)
	{
		return this.data.ContainsKey (unitId);
	}
	
	public DataUnitList.DataUnitItem Get (string unitId)
	{
		if (IsContains (unitId))
		{
			return this.data[unitId];
		}
		
		return null;
	}
	
	public string LoadPlayerPrefs ()
	{
		// Returns the raw JSON, or an empty string if nothing was saved; it does not fill the
		// cache.
		return PlayerPrefs.GetString (key, string.Empty);
	}
	
	protected void OnDataChanged (string unitId)
	{
		UnitListManager.OnCachedUnitDataChanged (unitId);
	}
}
