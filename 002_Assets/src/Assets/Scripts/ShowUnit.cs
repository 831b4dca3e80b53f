/*
 * Fetches unit details for the given unit ids. Unless doNotCache is set, it puts each unit into
 * CommData.CachedUnits marked as fully fetched and saves the whole cache as JSON in PlayerPrefs.
 */
using Newtonsoft.Json;
using System.Collections;
using UnityEngine;

public class ShowUnit : BaseRequest
{
	[HideInInspector]
	public DataUnitList unitList;

	public bool doNotCache;

	public ShowUnit() {
	}

	protected override IEnumerator sendRequest(params object[] args)
	{
		WWWForm form = new WWWForm();
		string unitId = string.Empty;
		// Each argument is sent as a repeated unit_id field.
		foreach (object arg in args)
		{
			unitId = arg.ToString();
			form.AddField("unit_id", unitId);
		}
		this.initRequest(Velnelix.Settings.URL.SHOW_UNIT, form, 40f);
		yield return base.StartCoroutine(this.wwwRequest());
	}

	protected override void succeedCallBack(ResponseData responseData)
	{
		this.unitList = JsonConvert.DeserializeObject<DataUnitList>(responseData.json);
		if (this.doNotCache)
		{
			return;
		}
		foreach (DataUnitList.DataUnitItem u in this.unitList.items)
		{
			// An existing entry is removed first so that Add does not throw on the same unit_id.
			if (CommData.CachedUnits.ContainsKey(u.unit_id))
			{
				CommData.CachedUnits.Remove(u.unit_id);
			}
			u.isFetchedDetail = true;
			CommData.CachedUnits.Add(u.unit_id, u);
		}
		string jsonString = JsonConvert.SerializeObject(CommData.CachedUnits);
		PlayerPrefs.SetString("velnelix_playerprefs_key_master_units_cache", jsonString);
	}
}
