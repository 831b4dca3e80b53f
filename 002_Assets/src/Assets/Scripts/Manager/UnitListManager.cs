/*
 * Keeps the shared unit list in CommData in step with unit detail from the server, and forwards
 * display changes to a UnitListController. After the download-complete message, units still
 * lacking detail are requested through apiShowUnit. Each entry is then rebuilt by
 * SyncDetailFromCache from the cached detail, and only after that is the controller initialised.
 * The static helpers reach the scene object through Instance, which Awake sets; most of them do
 * nothing when it is null, while RequestUnitList and RefreshUnitList use it directly. Coroutines
 * all run on this object, so they stop if it is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
public class UnitListManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set by Awake to the most recently woken instance; static helpers read it, and most of them
	/// skip their work while it is null.
	/// </summary>
	public static UnitListManager Instance;

	public ShowUnit apiShowUnit;

	public Velnelix.ServerAccess.UnitList apiUnitList;

	public GALVOVAN.ViewUnitList.UnitListPreloader unitListPreloader;

	public GALVOVAN.ViewUnitList.UnitListController unitListController;

	private void Awake()
	{
		UnitListManager.Instance = this;
		DaemonManager.Add(this.gameObject);
		// Handlers are bound by method name as a string, so renaming MessageEventInit or
		// MessageEventRequestCertainUnitInList means changing these strings too.
		MessageManager.Instance.RegisterListener(new Listener("DownloadManager.DownloadCompleted", this.gameObject, "MessageEventInit"));
		MessageManager.Instance.RegisterListener(new Listener("UnitList.RequestCertainUnitInList", this.gameObject, "MessageEventRequestCertainUnitInList"));
	}

	private void MessageEventInit(Message msg)
	{
		// download unit list done, get asset bundle in unit list api
		this.unitListPreloader.PrepareToEnterGame();

		// Several members can share one unit_id, so each id is added only once; e.g. two unfetched
		// copies of unit "A" and one of "B" give ["A","B"] and one request.
		List<string> unCachedIDs = new List<string>();

		foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
		{
			if (item.isFetchedDetail == false && unCachedIDs.Contains(item.unit_id) == false)
			{
				unCachedIDs.Add(item.unit_id);
			}
		}

		// With nothing missing, the controller starts at once; otherwise Init waits until
		// WaitForSyncUnitDetail has fetched and merged the detail.
		if (unCachedIDs.Count > 0)
		{
			Debug.Log("will update fetch data by unit list");
			StartCoroutine(this.WaitForSyncUnitDetail(unCachedIDs));
		}
		else
		{
			this.unitListController.Init();
		}
	}

    private void MessageEventRequestCertainUnitInList(ObjectMessage objMsg)
    {
        // The message object must be a List<string>, or the cast throws; the ids are handed to a
        // temporary UnitList request.
        List<string> memberUnitIDs = (List<string>)objMsg.obj;
        StartCoroutine(RequestUnitList(memberUnitIDs.ToArray()));
    }

	private IEnumerator WaitForSyncUnitDetail(List<string> memberIDs)
	{
        yield return StartCoroutine(this.apiShowUnit.request(memberIDs.ToArray()));
        
		// Snapshot the values, because SyncDetailFromCache writes back into unitItems, which would
		// otherwise happen while that dictionary is being enumerated.
		List<DataUnitList.DataUnitItem> temp = new List<DataUnitList.DataUnitItem>(CommData.UnitList.unitItems.Values);
		
        foreach (DataUnitList.DataUnitItem item in temp)
        {
            this.SyncDetailFromCache(item);
        }

		this.unitListController.Init();
	}

	// FetchUnitDetail
	public static void FetchUnitDetail(DataUnitList.DataUnitItem unit, Action<DataUnitList.DataUnitItem> callBack)
	{
		if (unit.isFetchedDetail == true)
		{
			if (callBack != null)
			{
				callBack(unit);
			}
		}
		else if (UnitListManager.IsCacheDataFetchedDetail(unit.unit_id) == false)
		{
			if (UnitListManager.Instance != null)
			{
				UnitListManager.Instance.StartCoroutine(UnitListManager.Instance.fetchUnitDetail(unit, callBack));
			}
		}
		else
		{
			if (UnitListManager.Instance != null)
			{
				UnitListManager.Instance.SyncDetailFromCache(unit);
			}

			if (callBack != null)
			{
				callBack(unit);
			}
		}
	}

	/// <summary>
	/// Coroutine form of the same three-way decision without a callback; the caller can yield on it
	/// until any needed server request and merge have finished.
	/// </summary>
	public static IEnumerator FetchUnitDetail(DataUnitList.DataUnitItem unit)
	{
		if (unit.isFetchedDetail == true)
		{
			yield break;
		}

		if (UnitListManager.IsCacheDataFetchedDetail(unit.unit_id) == false)
		{
			if (UnitListManager.Instance != null)
			{
				yield return UnitListManager.Instance.StartCoroutine(UnitListManager.Instance.fetchUnitDetail(unit, null));
			}
		}
		else
		{
			if (UnitListManager.Instance != null)
			{
				UnitListManager.Instance.SyncDetailFromCache(unit);
			}
		}
	}

	/// <summary>
	/// True only when the cache holds this unit_id and that cached entry is marked fetched; a
	/// missing entry counts as not fetched.
	/// </summary>
	private static bool IsCacheDataFetchedDetail(string unitID)
	{
		DataUnitList.DataUnitItem cacheUnit = CommCtrl.cacheUnit.Get(unitID);
		if(cacheUnit != null)
		{
			return cacheUnit.isFetchedDetail;
		}
		else
		{
			return false;
		}
	}

	private IEnumerator fetchUnitDetail(DataUnitList.DataUnitItem unit, Action<DataUnitList.DataUnitItem> callBack)
	{
		// SyncDetailFromCache runs only after this request finishes, since it reads
		// CommData.CachedUnits for unit.unit_id.
		yield return StartCoroutine(this.apiShowUnit.request(unit.unit_id));
		this.SyncDetailFromCache(unit);

		if (callBack != null)
		{
			callBack(unit);
		}
	}

	/// <summary>
	/// Rebuilds a list entry from a copy of the cached detail, carrying over view state and
	/// list-level fields. The copy, not the argument, is what gets stored and shown.
	/// </summary>
	public void SyncDetailFromCache(DataUnitList.DataUnitItem unit)
	{
		// View and selection state live only on the list entry, so they are saved before the
		// argument is replaced by the cached copy.
		GameObject gameObj = unit.gameObject;
		bool isSelected = unit.isSelected;
		int unitIndex = unit.dataIndex;
		bool isInParty = unit.inParty;

        // Both lookups index directly, so unit.member_unit_id must be a key of unitItems and
        // unit.unit_id must be present in CachedUnits.
        DataUnitLite commOriginUnit = CommData.UnitList.unitItems[unit.member_unit_id];
        unit = CommData.CachedUnits[unit.unit_id].GetCopy();

        //cache lost member_unit_id?
        FieldInfo[] fields = typeof(DataUnitLite).GetFields();

        // Every public field declared for DataUnitLite is copied from the list entry over the
        // cached copy, so list-level values win over cache values for those fields.
        foreach (FieldInfo field in fields)
        {
            unit.GetType().GetField(field.Name).SetValue(unit, field.GetValue(commOriginUnit));
        }

		unit.gameObject = gameObj;
		unit.isSelected = isSelected;
		unit.dataIndex = unitIndex;
		unit.inParty = isInParty;
		// Marking the copy fetched means FetchUnitDetail, given this stored copy, takes its
		// immediate path without another request.
		unit.isFetchedDetail = true;
		
		// skill_level is derived rather than copied: it is recomputed from skill_exp and rarity
		// after the field copy.
		int level = VELNELIX.FORMULA.culc_skill_level_from_exp((long)unit.skill_exp, unit.rarity);
		unit.skill_level = level;

        //if UnitList api did not return data
        if (!string.IsNullOrEmpty(unit.member_unit_id))
        {
            // With an empty member_unit_id the copy is not stored, but its icon is still updated
            // below.
            CommData.UnitList.unitItems[unit.member_unit_id] = unit;
        }

		if(UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.UpdateUnitIcon(unit);
		}
	}
	
    public static IEnumerator RequestUnitList(params object[] param)
    {
		// Temporary request objects sit under a child named "API List", which is created on first
		// use; Instance must be set here.
		Transform apiListGameObj = Instance.gameObject.transform.Find("API List");
		if (apiListGameObj == null)
		{
			apiListGameObj = new GameObject() { transform = { parent = Instance.gameObject.transform }, name = "API List" }.transform;
		}

		// Each call gets its own GameObject and UnitList component, so concurrent requests don't
		// share a component; the object is destroyed once the request coroutine ends.
		GameObject apiGameObj = new GameObject();
		apiGameObj.transform.parent = apiListGameObj;
		apiGameObj.name = "API UnitList";
		
        Velnelix.ServerAccess.UnitList apiUnitList = apiGameObj.AddComponent<Velnelix.ServerAccess.UnitList>();
		
        yield return Instance.StartCoroutine(apiUnitList.request(param));
		
        GameObject.Destroy(apiGameObj);
    }

    #region SetUnitIconStatus
    public static void SetUnitIconStatus(DataUnitBase item, BtnUnitIconHandler.UnitIconStatus status)
	{
		if (UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.SetSpecifyUnitIconStatus(item, status);
		}
	}

    public static void SetUnitIconStatus(List<DataUnitBase> listItem, BtnUnitIconHandler.UnitIconStatus status)
    {
        foreach (var item in listItem)
        {
            SetUnitIconStatus(item, status);
        }
    }

    public static void SetUnitIconStatus(string memberUnitId, BtnUnitIconHandler.UnitIconStatus status)
    {
        if (UnitListManager.Instance != null)
        {
            UnitListManager.Instance.unitListController.SetSpecifyUnitIconStatusByMemberID(memberUnitId, status);
        }
    }

    public static void SetUnitIconStatus(List<string> listMemberUnitId , BtnUnitIconHandler.UnitIconStatus status)
    {
        foreach (var memberUnitId in listMemberUnitId)
        {
            SetUnitIconStatus(memberUnitId, status);
        }
    }
    #endregion

    #region UpdateUnitData
    public static void UpdateUnitItemData(DataUnitList.DataUnitItem item)
	{
		Debug.Log("enter Unit List Manager -> Update Unit Item Data");
        // The cache is updated first, with its expiry refreshed.
        CommCtrl.cacheUnit.Add(item, isUpdateExpire:true);
		
		// item.member_unit_id must already be in unitItems, or the indexer throws. The new item
		// inherits the old entry's view object and party flag.
		DataUnitList.DataUnitItem oldUnit = CommData.UnitList.unitItems[item.member_unit_id];
		item.gameObject = oldUnit.gameObject;
        item.inParty = oldUnit.inParty;

        // When the member now holds a different unit_id, the count kept for the old unit_id is
        // lowered by one.
        if (oldUnit.unit_id != item.unit_id)
        {
            string oldUnitId = oldUnit.unit_id;
            CommData.UnitList.unitIdCounts[oldUnitId]--;
        }

		CommData.UnitList.unitItems[item.member_unit_id] = item;

        CommData.UnitList.save();

		if(UnitListManager.Instance != null)
		{
			// The cell is found by the old entry's member_unit_id and rebound to item.
			UnitListManager.Instance.unitListController.UpdateUnitIcon(oldUnit, item);
		}
	}

	public static void OnCachedUnitDataChanged(string unitId)
	{
		if (UnitListManager.Instance != null)
		{
			// Routes to CahceUnitDataChanged, which re-merges every list entry that has this
			// unit_id.
			UnitListManager.Instance.CahceUnitDataChanged(unitId);
		}
	}

	#endregion
    
    #region Party
	public static void SetPartyUnit(List<string> party)
	{
		if(UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.SetPartyUnit(party);
		}
	}

    public static void SetPartyRemoveButtonStatus(bool status, Action clickedDelegate = null)
    {
        if (UnitListManager.Instance != null)
		{
            UnitListManager.Instance.unitListController.SetPartyRemoveButtonStatus(status, clickedDelegate);
        }
    }
    #endregion

    #region Extra operate
	public static void SetPartyDark(Party currentParty, int leftCost)
	{
		if (UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.SetPartyDark(currentParty, leftCost);
		}
	}

	public static void SetAllSelectedButtonStatus(List<string> selectedList)
	{
		if (UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.SetAllSelectedButtonStatus(selectedList);
		}
	}

	public static void SetSelectedNumber(List<DataUnitList.DataUnitItem> units)
	{
		if (UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.DisplayUnitSelectedOrder(units);
		}
	}

	public static void RemoveUnit(List<DataUnitList.DataUnitItem> units)
	{
        // Data entries are removed first, and a missing member_unit_id is only logged; the
        // controller then removes the matching cells.
        foreach (DataUnitList.DataUnitItem item in units)
        {
            if (CommData.UnitList.unitItems.ContainsKey(item.member_unit_id))
            {
                Debug.Log("remove CommData Unit (member unit id) :" + item.member_unit_id);
                CommData.UnitList.Remove(item.member_unit_id);
            }
            else
            {
                Debug.LogWarning("CommData UnitList can not find remove unit , member unit id = " + item.member_unit_id);
            }
        }

		if (UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.RemoveUnit(units);
		}
	}

	public static void RemoveByUnitIDs(List<string> unitIds)
	{
		List<DataUnitList.DataUnitItem> units = new List<DataUnitList.DataUnitItem>();

		// Only the first entry found with each id is taken, so other members sharing that unit_id
		// stay in the list.
		foreach (string id in unitIds)
		{
			foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
			{
				if (item.unit_id == id)
				{
					units.Add(item);
					break;
				}
			}
		}

		UnitListManager.RemoveUnit(units);
	}
	
    public static void ShowSkillExpUpIcon(Dictionary<string, bool> paramList)
    {
        if (UnitListManager.Instance != null)
        {
            UnitListManager.Instance.unitListController.ShowSkillExpUpIcon(paramList);
        }
    }
	#endregion

	#region Refresh
	public static void RefreshUnitList(Action callBack)
	{
		// Requires Instance; there is no null guard here.
		Instance.StartCoroutine(Instance.EmRefreshUnitList(callBack));
	}

	public IEnumerator EmRefreshUnitList(Action callBack)
	{
		// The connecting dialog stays up for the whole refresh and is hidden only after callBack
		// returns.
		MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));

		// The list is requested with a null argument first; detail for entries still unfetched is
		// then requested in one ShowUnit call.
		yield return StartCoroutine(this.apiUnitList.request(null));
        
		List<string> unCachedUnits = new List<string>();
        foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
		{
            if (item.isFetchedDetail == false)
            {
                unCachedUnits.Add(item.unit_id);
            }
		}

		if(unCachedUnits.Count > 0)
		{
			//call unit api
			yield return StartCoroutine(this.apiShowUnit.request(unCachedUnits.ToArray()));
		}

		//after call api unit, refresh unit to view
		Dictionary<string, DataUnitList.DataUnitItem> unitListCopy = new Dictionary<string,DataUnitList.DataUnitItem>(CommData.UnitList.unitItems);

        // Iterates a copy of the dictionary, because SyncDetailFromCache replaces values in
        // unitItems during the loop.
        foreach (DataUnitList.DataUnitItem item in unitListCopy.Values)
        {
            this.SyncDetailFromCache(item);
        }

		this.unitListController.RefreshUnitList();

		if (callBack != null)
		{
			callBack();
		}

        MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
	}


	/// <summary>
	/// Applies the same merge as SyncDetailFromCache to the whole list, skipping units with no
	/// cached detail and saving once at the end. Unlike that method, it neither sets
	/// isFetchedDetail nor updates icons.
	/// </summary>
	private void UpdateUnitListFromCache()
	{
		Dictionary<string, DataUnitList.DataUnitItem> unitList = new Dictionary<string, DataUnitList.DataUnitItem>(CommData.UnitList.unitItems);
		foreach (DataUnitList.DataUnitItem item in unitList.Values)
		{
			if (CommData.CachedUnits.ContainsKey(item.unit_id) == false)
			{
				continue;
			}
			DataUnitList.DataUnitItem cloneItem = CommData.CachedUnits[item.unit_id].GetCopy();
			cloneItem.gameObject = item.gameObject;
			cloneItem.isSelected = item.isSelected;
			cloneItem.dataIndex = item.dataIndex;
            FieldInfo[] fields = typeof(DataUnitLite).GetFields();
            
            foreach (FieldInfo field in fields)
            {
                cloneItem.GetType().GetField(field.Name).SetValue(cloneItem, field.GetValue(item));
            }

			// The level comes from the list entry's skill_exp and rarity, not from the cached
			// copy's.
			int level = VELNELIX.FORMULA.culc_skill_level_from_exp((long)item.skill_exp, item.rarity);
			cloneItem.skill_level = level;
			
			CommData.UnitList.unitItems[cloneItem.member_unit_id] = cloneItem;
		}
        CommData.UnitList.save();
	}
	#endregion

	public static void DisplayUnitList(bool status)
	{
		if (UnitListManager.Instance != null)
		{
			UnitListManager.Instance.unitListController.DisplayUnitList(status);
		}
	}

	private void CahceUnitDataChanged(string unitId)
	{
		List<DataUnitList.DataUnitItem> collectionOfAffectedUnits = new List<DataUnitList.DataUnitItem>();
		DataUnitList.DataUnitItem tempUnitItem = null;
		
		// There is nothing to update before the list exists.
		if (CommData.UnitList == null)
		{
			return;
		}
		
		// Matches are collected first, because syncing writes into unitItems and would otherwise
		// do so during this enumeration.
		foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
		{
			tempUnitItem = item;
			if (tempUnitItem.unit_id == unitId)
			{
				collectionOfAffectedUnits.Add(tempUnitItem);
			}
		}

		foreach (var item in collectionOfAffectedUnits)
		{
			this.SyncDetailFromCache(item);
		}
	}
}
