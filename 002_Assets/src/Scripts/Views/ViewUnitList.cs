/*
 * Builds and maintains a scrolling grid of unit icons that mirrors the shared unit dictionary in
 * CommData.UnitList, and reacts to messages for sorting, filtering, adding units and updating
 * icons. Start first clears the grid, sorts the data, and asks the icon pool for one icon per
 * unit; each icon's callback positions it and records it in listPool. Once the number of icons in
 * listPool matches the sorted list, isReady is set and the last stored filter is replayed. Sorting
 * renames icons to their new index and repositions the grid. Adding, removing and refreshing units
 * change CommData.UnitList, listPool and the icons together, then re-filter and re-sort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Velnelix.ServerAccess;

public sealed class ViewUnitList : MessageBehaviour
{
	
    public UIGrid uiGrid;
    public ShowUnit apiShowUnit;
    public UnitList apiUnitList;
    /// <summary>
    /// Snapshot of the shared unit dictionary's values, rebuilt by SortUnitList and AddUnitItem;
    /// WaitForIconFinished compares its count with listPool to decide readiness.
    /// </summary>
    private List<DataUnitList.DataUnitItem> sortedItemList;
    public List<DataUnitList.DataUnitItem> SortList { get { return this.sortedItemList; } }
    private Transform rootUnitList;
	
    /// <summary>
    /// Maps member_unit_id to that unit's icon object. IconCallBack adds entries and RemoveUnit and
    /// RefreshUnitList remove them, so it holds only units whose icon has been delivered.
    /// </summary>
    private Dictionary<string, GameObject> listPool = new Dictionary<string, GameObject>();
    /// <summary>
    /// The ten transparent placeholder cells made by GenerateUnit, which pad the end of the grid
    /// after filtering.
    /// </summary>
    private List<GameObject> emptyGObjList = new List<GameObject>();
    private MessageRegisterHelper msgRegHelper;
    /// <summary>
    /// The last filter applied, kept so RefreshUnitCount can apply it again after icons finish
    /// loading or units are removed.
    /// </summary>
    private ObjectMessage recordFilterMessage;

    /// <summary>
    /// False until every unit has an icon; while false, filtering only updates the count label.
    /// </summary>
    private bool isReady = false;
    private string sortField = "member_unit_id";
    /// <summary>
    /// Grid slot for the next icon; RenameForSort resets it to the number of icons it renumbers, so
    /// AddUnit places a new icon after the existing ones.
    /// </summary>
    private int iconIndex = 0;

    protected override void OnAwake()
    {
        // Listeners name their handler methods by string, so renaming any of these methods breaks
        // the matching message.
        this.msgRegHelper = new MessageRegisterHelper(this.Messenger);
        this.msgRegHelper.register(new Listener("UnitList.Sort", this.gameObject, "SortUnitList"));
        this.msgRegHelper.register(new Listener("UnitList.Filter", this.gameObject, "filterUnitList"));
        this.msgRegHelper.register(new Listener("UnitList.AddUnit", this.gameObject, "AddUnit"));
        this.msgRegHelper.register(new Listener("UnitList.RefreshUnitCount", this.gameObject, "RefreshUnitCount"));
        this.msgRegHelper.register(new Listener("UnitList.UpdateExtraIcon", this.gameObject, "updateExtraIcon"));
        this.msgRegHelper.register(new Listener("UnitList.RequestCertainUnitInList", this.gameObject, "RequestCertainUnitInList"));
    }


    void OnDestroy()
    {
        // Removes every listener registered in OnAwake so messages no longer reach this destroyed
        // object.
        this.msgRegHelper.unregisterAll();
    }

    private void Start()
    {
        // Icons are parented to the grid transform, which must be set before InitView asks for
        // icons.
        this.rootUnitList = this.uiGrid.transform;
        StartCoroutine(InitView());
    }

    private void RefreshUnitCount(Message m)
    {
        // Applies the stored filter again; it does not add new filter conditions.
        this.filterUnitList(this.recordFilterMessage);
    }

    private void filterUnitList(ObjectMessage m)
    {
        // Stored before the readiness check, so a filter sent before icons finish is still applied
        // once WaitForIconFinished calls RefreshUnitCount.
        this.recordFilterMessage = m;
        FilterCondition fc = null;
        if (m.obj != null)
        {
            fc = (FilterCondition)m.obj;
        }

        if (!this.isReady)
        {
            this.UpdateUnitCount(this.sortedItemList.Count);
            return;
        }
        List<DataUnitList.DataUnitItem> items = new List<DataUnitList.DataUnitItem>(CommData.UnitList.unitItems.Values.ToList());

        // The condition names a public field of the unit item; its value is read by reflection and
        // compared as a string, and the value "ALL" keeps every unit.
        if (fc.value != "ALL")
        {
            items = items.Where(item => item.GetType().GetField(fc.field).GetValue(item).ToString() == fc.value).ToList();
        }
        // Hides all numbered children, including the placeholders, and then shows only the icons
        // of units that passed the filter.
        this.DeActiveChildren();
        this.ActiveChildren(items);

        this.UpdateUnitCount(items.Count);
        // Placeholders are turned on only after the count of visible units is known, so they can
        // fill out the last row.
        this.ActiveEmptyObject(items.Count);
        this.uiGrid.Reposition();
        // Sorting again after filtering renumbers the icons so the visible ones are packed in sort
        // order.
        this.SortUnitList(null);
        this.Messenger.SendToListeners(new Message("CommonUI.DragCameraScrollToTop", string.Empty));
    }

    private void SortUnitList(Message m)
    {
        // A non-empty message value sets the sort field; otherwise the field saved in PlayerPrefs
        // under "DefaultSortField" is used, falling back to the current field.
        if (m != null && m.MessageValue != string.Empty)
        {
            this.sortField = m.MessageValue;
        }
        else
        {
            this.sortField = PlayerPrefs.GetString("DefaultSortField", this.sortField);
        }

        this.sortedItemList = new List<DataUnitList.DataUnitItem>(CommData.UnitList.unitItems.Values.ToList());

        if (!string.IsNullOrEmpty(this.sortField))
        {
            // OrderByDescending starts a new stable sort, so the chosen field is the main key and
            // units with equal values stay in ascending unit_id order. Each value must parse as a
            // float; GetFieldValue gives "0" when the field is missing or null.
            var slist = this.sortedItemList.OrderBy(gg => gg.unit_id)
				.OrderByDescending(gg => float.Parse(this.GetFieldValue(gg, this.sortField)));
            this.sortedItemList = slist.ToList();
        }

        // The renaming runs as a coroutine, and its grid reposition happens at the end of the
        // frame, after this method returns.
        StartCoroutine(this.RenameForSort());
		
        this.DisplaySortData(this.sortField);
    }

    /// <summary>
    /// Adds one unit at run time: it is saved to the local collection, added to the shared
    /// dictionary, its details are fetched, and then an icon is requested at the next free slot.
    /// </summary>
    private IEnumerator AddUnit(ObjectMessage mObj)
    {
        var item = (DataUnitList.DataUnitItem)mObj.obj;

        var dataCollectionUnitList = LocalStorage<DataCollectionUnitList>.LoadFromJson();
        dataCollectionUnitList.Add(item.unit_id, true);
		
        this.AddUnitItem((DataUnitList.DataUnitItem)item);

        // Waited on so the detail sync has replaced the dictionary entry before the icon callback
        // looks it up.
        yield return StartCoroutine(this.fetchUnitDetail(item));

        this.InstantiateIcon(item, this.iconIndex);
        iconIndex++;

        // If the list was already ready, readiness is cleared until the new icon reaches listPool,
        // and then the filter is applied again.
        if (isReady)
        {
            isReady = false;
            StartCoroutine(this.WaitForIconFinished());
        }

    }

    private void RequestCertainUnitInList(ObjectMessage objMsg)
    {
        var targetUnitIDs = (List<string>)objMsg.obj;
        // Sends the unit-list request for only the given unit ids.
        this.StartCoroutine(this.apiUnitList.request(targetUnitIDs.ToArray()));
    }

    #region main flow
    private IEnumerator InitView()
    {
        // Without unit data the view returns to the preloader scene and builds nothing.
        if (CommData.UnitList == null)
        {
            this.Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_asset_preloader"));
            Debug.LogWarning("data CommonData.UnitList could not found");
            yield break;
        }
		
        this.CleanGridChildren();
        // SortUnitList fills sortedItemList, which the count, the party check and icon creation
        // that follow all read.
        this.SortUnitList(null);
        this.UpdateUnitCount(this.sortedItemList.Count);

        this.CheckUnitInParty();

		
        // The first filter always uses the element_type field, with the value taken from the
        // loader's saved filter name; it is only stored here and is applied later when the icons
        // are ready.
        string filterName = DialogFilterAndSortHandler.FilterNameToConditionName(CommData.filterAndSortLoader.filterFieldName);
        FilterCondition filterCondition = new FilterCondition()
        {
            field = "element_type",
            value = filterName
        };


        this.recordFilterMessage = new ObjectMessage(string.Empty, filterCondition);

        yield return StartCoroutine(this.GenerateUnit(this.sortedItemList.ToArray()));

        // Not waited on, so "UnitList.Loaded" is sent before every icon may have arrived.
        StartCoroutine(this.WaitForIconFinished());

        this.Messenger.SendToListeners(new Message("UnitList.Loaded", string.Empty));

    }
	
    private IEnumerator WaitForIconFinished()
    {
        // Checks once per frame; it ends only when listPool holds exactly as many icons as
        // sortedItemList has items.
        while (this.listPool.Count != this.sortedItemList.Count)
        {
            yield return null;
        }

        this.isReady = true;
        this.RefreshUnitCount(null);
    }
	
    private IEnumerator GenerateUnit(DataUnitBase[] items)
    {
        foreach (var baseItem in items)
        {
            // Each icon gets its slot number at request time; where it is placed depends on that
            // index, not on the order in which callbacks arrive.
            this.InstantiateIcon(baseItem, iconIndex);
            this.iconIndex++;   
        }

        // arrange empty icon
        int tempIndex = iconIndex + 9999;
        // Ten invisible cells are made with names counting up from iconIndex + 9999, which are
        // above any icon index. Each has the same 115-unit collider and drag component as an icon,
        // so the empty area can still be dragged.
        for (int i = 0; i < 10; ++i)
        {
            var empty = new GameObject(tempIndex.ToString());
            this.emptyGObjList.Add(empty);
            empty.transform.parent = this.uiGrid.transform;
            empty.transform.localScale = Vector3.one;
            var collider = empty.AddComponent<BoxCollider>();
            collider.size = new Vector3(115, 115, 0);
            //add a renderer to the empty unit ,we need it to show the position
            var render = empty.AddComponent<SpriteRenderer>();
            render.color = new Color(0, 0, 0, 0);
            empty.AddComponent<NEDUIDragCamera>();
            empty.SetActive(true);
            tempIndex++;
        }

        // Waits one frame before positioning the grid.
        yield return null;
        this.uiGrid.Reposition();
    }

    private void InstantiateIcon(DataUnitBase baseItem, int itemIndex)
    {
        var item = (DataUnitList.DataUnitItem)baseItem;
        // The index is stored on the data so it matches the icon's name and grid position.
        item.dataIndex = itemIndex;

        UnitIconRuntimePool.GetUnitIcon(
            item.unit_id, item.unit_level, rootUnitList, Vector3.zero, Vector3.one, (Transform xxx) => IconCallBack(xxx, item, itemIndex));
    }

    private void IconCallBack(Transform icon, DataUnitBase unitData, int itemIndex)
    {
        // Icons are named by index, so DeActiveChildren's int.Parse depends on these numeric
        // names. Cells are 115 units on a five-column grid; for example, index 7 gives x = (7 % 5)
        // * 115 = 230 and y = -(7 / 5) * 115 = -115, the third cell of the second row.
        icon.name = itemIndex.ToString();
        Transform bru = icon;
        float xNum = (itemIndex % 5) * 115;
        float yNum = -(itemIndex / 5) * 115;
        bru.transform.localPosition = new Vector3(xNum, yNum, 0);
        this.AddCollider(icon);
        // An icon without a UnitIconHandler is positioned and given a collider but never enters
        // listPool, so readiness waits on it.
        var iconHandler = bru.GetComponent<UnitIconHandler>();
        if (iconHandler == null)
        {
            return;
        }
        // Looks the unit up again in the shared dictionary instead of using unitData, so it gets
        // the entry that SyncDetailFromCache may have replaced.
        iconHandler.UnitData = CommData.UnitList.unitItems[unitData.member_unit_id];
        this.SetIconHandler(bru.gameObject, iconHandler.UnitData);
        iconHandler.UnitData.gameObject = bru.gameObject;
        this.updateExtraIcon(new ObjectMessage(string.Empty, iconHandler.UnitData));
        iconHandler.SetParty(iconHandler.UnitData.inParty);

        iconHandler.SetSortData("level", iconHandler.UnitData);

        // The duplicate check keeps a second callback for the same member unit from throwing.
        if (!this.listPool.ContainsKey(unitData.member_unit_id))
        {
            this.listPool.Add(unitData.member_unit_id, bru.gameObject);
        }
    }

    private void AddCollider(Transform icon)
    {
        BoxCollider collider = icon.gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(115, 115, 0);
        icon.gameObject.AddComponent<NEDUIDragCamera>();
        icon.gameObject.SetActive(true);
    }

    private void SetIconHandler(GameObject icon, DataUnitBase dataItem)
    {
        var handler = icon.GetComponent<BtnUnitIconHandler>();
        if (handler == null)
        {
            // Adds the button handler only when the icon does not already have one, because pooled
            // icons may keep it from earlier use.
            handler = icon.AddComponent<BtnUnitIconHandler>();
        }
        handler.dataItem = dataItem;
    }

    private void CheckUnitInParty()
    {
        foreach (var item in DataMemberPartyList.instance.parties.Values)
        {
            // Each party stores its members in fields member_unit_1_id to member_unit_5_id, and
            // "0" marks an empty slot. Any other id must exist in sortedItemList, because First
            // throws when nothing matches.
            for (int i = 1; i <= 5; ++i)
            {
                var memberUnitID = item.GetType().GetField("member_unit_" + i + "_id").GetValue(item).ToString();
                if (memberUnitID == "0")
                    continue;
                var unitData = this.sortedItemList.Where(data => data.member_unit_id == memberUnitID).First();
                unitData.inParty = true;
            }
        }
    }
    #endregion
	
    #region custom function
    public void SetInOneParty(string memberUnitID, bool inParty, bool isSetDark = true)
    {
        // Updates the party marker and the data flag first; the dark state changes only when
        // isSetDark is true.
        this.SetInParty(memberUnitID, inParty);

        if (isSetDark)
        {
            this.DarkUnit(memberUnitID, inParty);
        }
        
    }

    public void SetInParty(string memberUnitID, bool inParty)
    {
        // Updates the icon only if it exists, but always updates the data flag on the matching
        // sorted item when there is one.
        if (this.listPool.ContainsKey(memberUnitID))
        {
            this.SetInPartyIcon(this.listPool[memberUnitID], inParty);
        }
        var item2 = this.sortedItemList.Where(unitData => unitData.member_unit_id == memberUnitID).FirstOrDefault();
        if (item2 != null)
        {
            item2.inParty = inParty;
        }

    }

    private void SetInPartyIcon(GameObject icon, bool enable)
    {
        if (icon == null)
        {
            return;
        }
        UnitIconHandler ih = icon.GetComponent<UnitIconHandler>();
        if (ih != null)
        {
            ih.SetParty(enable);
        }
    }

    public void DarkUnit(string memberUnitID, bool isDark)
    {
        DataUnitList.DataUnitItem unitData = CommData.UnitList.unitItems[memberUnitID];

        // True maps to UNAVAILABLE and false maps to AVAILABLE; units with no icon are skipped in
        // SetUnitIconStatus.
        BtnUnitIconHandler.UnitIconStatus status = isDark ? BtnUnitIconHandler.UnitIconStatus.UNAVAILABLE : BtnUnitIconHandler.UnitIconStatus.AVAILABLE;
        this.SetUnitIconStatus(unitData, status);
    }

    public void ResetDark()
    {
        // Makes every unit in the sorted list available again, whatever its earlier status was.
        foreach (var item in this.sortedItemList)
        {
            this.SetUnitIconStatus(item, BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
        }

    }

    public bool IsUnitInDark(string memberUnitID)
    {
        DataUnitList.DataUnitItem item = this.sortedItemList.Where(data => data.member_unit_id == memberUnitID).FirstOrDefault();
        bool result = false;
        // Returns true only when the unit's icon button is in the SELECTED status; units without
        // an icon return false.
        if (item.gameObject != null)
        {
            BtnUnitIconHandler unitHandler = item.gameObject.GetComponent<BtnUnitIconHandler>();
            result = unitHandler.currentStatus == BtnUnitIconHandler.UnitIconStatus.SELECTED;
        }
        return result;
    }
    #endregion

    #region sub functions

    // region update icon status
    private void updateExtraIcon(ObjectMessage objMsg)
    {
        // The message must carry a unit whose gameObject already holds a UnitIconHandler.
        DataUnitBase item = (DataUnitBase)objMsg.obj;
        GameObject icon = item.gameObject;
        UnitIconHandler ih = icon.GetComponent<UnitIconHandler>();
        ih.SetExtraIcon(item);
    }
    #region Set the status of one unit that is in unitList and icon of the unit is instantiated
    private void initUnitIconStatus(DataUnitBase item, BtnUnitIconHandler.UnitIconStatus defaultStatus)
    {
        this.SetUnitIconStatus(item, defaultStatus);
    }
    #endregion

    #endregion


    // sorting
    private string GetFieldValue(object obj, string fieldName)
    {
        object result = null;
        // Public fields are checked before properties. Returns "0" when neither exists or the
        // value is null, so sorting still has a number to parse.
        if (obj.GetType().GetField(fieldName) != null)
        {
            result = obj.GetType().GetField(fieldName).GetValue(obj);
        }
        else if (obj.GetType().GetProperty(fieldName) != null)
        {
            result = obj.GetType().GetProperty(fieldName).GetValue(obj, null);
        }
        if (result == null)
        {
            return "0";
        }
        return result.ToString();
    }


    IEnumerator RenameForSort()
    {
        // Only units that have an icon are renumbered, so indexes stay continuous even when some
        // icons have not arrived yet.
        this.iconIndex = 0;
        foreach (DataUnitList.DataUnitItem item in this.sortedItemList)
        {
            if (item.gameObject == null)
                continue;
            item.gameObject.name = this.iconIndex.ToString();
            item.dataIndex = this.iconIndex;
            this.iconIndex++;
        }
        // Placeholders are renumbered after the last icon, from the new iconIndex + 9999, so their
        // names stay above every icon name.
        int temp = this.iconIndex + 9999;
        foreach (GameObject item in this.emptyGObjList)
        {
            if (item == null)
                continue;
            item.name = temp.ToString();
            temp++;
        }
        // Waits until the end of the frame before repositioning the grid, after the new names are
        // in place.
        yield return new WaitForEndOfFrame();
        this.uiGrid.Reposition();
    }

    private void UpdateUnitCount(int count)
    {
        // With no member data the label is not updated at all.
        if (CommData.MemberMe == null || CommData.MemberMe.item == null)
        {
            Debug.LogWarning("no member data");
            return;
        }
        // Builds the label as count and maximum; for example, 42 units with a maximum of 100 give
        // "42/100".
        string unitVariableText = count.ToString() + "/" + CommData.MemberMe.item.max_unit_count;
        MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateUnitCount", unitVariableText));
        MessageManager.Instance.SendToListeners(new Message("Utility.VariableWindow", string.Empty));
    }

    private void CleanGridChildren()
    {
        foreach (Transform child in this.uiGrid.transform)
        {
            // Destroys everything under the grid, which removes any leftover icons or placeholders
            // before icons are requested again.
            NGUITools.Destroy(child.gameObject);
        }
    }

    private void DeActiveChildren()
    {
        foreach (Transform child in this.uiGrid.transform)
        {
            // Every child name must parse as an integer or int.Parse throws. Children with
            // negative names stay active.
            if (int.Parse(child.name) < 0)
                continue;
            child.gameObject.SetActive(false);
        }
    }

    private void ActiveChildren(List<DataUnitList.DataUnitItem> items)
    {
        foreach (var item in items)
        {
            // Filtered units without an icon yet are skipped.
            if (!this.listPool.ContainsKey(item.member_unit_id))
                continue;
            this.listPool[item.member_unit_id].SetActive(true);
        }
    }

    private void ActiveEmptyObject(int unitCount)
    {
        int tempCount = 0;
        // Pads the last row and then adds one full row. For example, 12 units give 5 - 2 = 3,
        // raised to 8; 10 units give 5, which is used as is. At most 9 of the 10 placeholders are
        // shown.
        int toalCount = 5 - unitCount % 5;
        if (toalCount < 5)
            toalCount += 5;
        foreach (GameObject child in this.emptyGObjList)
        {
            child.SetActive(tempCount < toalCount);
            tempCount++;
        }
    }
    public void SetUnitIconStatus(DataUnitBase item, BtnUnitIconHandler.UnitIconStatus status)
    {
        // Does nothing for units that have no icon.
        if (item.gameObject == null)
            return;
        BtnUnitIconHandler handler = item.gameObject.GetComponent<BtnUnitIconHandler>();
        handler.changeUnitIconStatus(status);
    }

    public void displayUnitSelectedOrder(List<DataUnitList.DataUnitItem> units)
    {
        // Numbering starts at 1 and follows the list order; every unit in the list must have an
        // icon.
        int selectedNumber = 1;
        foreach (var unit in units)
        {
            var ih = unit.gameObject.GetComponent<UnitIconHandler>();
            ih.SelectedNumber = selectedNumber;
            selectedNumber++;
        }
    }

    public void updateUnitItemData(DataUnitList.DataUnitItem item)
    {
        // The item is stored in the unit cache before the shared dictionary is changed.
        CommCtrl.cacheUnit.Add(item, true);
        var orgItem = CommData.UnitList.unitItems[item.member_unit_id];
        // The new data takes over the icon and the party flag of the entry it replaces.
        item.gameObject = orgItem.gameObject;
        item.inParty = orgItem.inParty;
		
        // When the replacement has a different unit_id, the count for the old id is decreased.
        if (orgItem.unit_id != item.unit_id)
        {
            var orgUnitId = orgItem.unit_id;
            CommData.UnitList.unitIdCounts[orgUnitId]--;
        }
		
        CommData.UnitList.unitItems[item.member_unit_id] = item;
        // Saved before the icon is refreshed, so stored data already holds the new item.
        CommData.UnitList.save();
		
        UnitIconHandler iconHandlder = item.gameObject.GetComponent<UnitIconHandler>();
        StartCoroutine(iconHandlder.setUnitIcon(item.unit_id, item.unit_level.ToString()));
		
        item.gameObject.GetComponent<BtnUnitIconHandler>().dataItem = item;
    }

    public void RemoveUnitByUnitId(List<string> unitIds)
    {
        // Each id removes one unit, the first one found with that unit_id; repeating an id in the
        // list removes more units of that kind.
        foreach (string id in unitIds)
        {
            this.RemoveUnitByUnitId(id);
        }
        this.RefreshUnitCount(null);
        // Re-sorts using the loader's saved sort field instead of the PlayerPrefs default.
        this.SortUnitList(new Message(string.Empty, CommData.filterAndSortLoader.sortFieldName));
    }
    private void RemoveUnitByUnitId(string unitId)
    {
        var units = new List<DataUnitList.DataUnitItem>(CommData.UnitList.unitItems.Values.ToList());
        // First throws if no unit with this unit_id is left.
        DataUnitList.DataUnitItem item = units.Where(data => data.unit_id == unitId).First();
        this.RemoveUnit(CommData.UnitList.unitItems[item.member_unit_id]);

        Debug.Log("unitId: " + unitId + " remain: " + CommData.UnitList.unitIdCounts[unitId]);
    }

    public void RemoveUnit(List<DataUnitList.DataUnitItem> dataItems)
    {
        foreach (DataUnitList.DataUnitItem item in dataItems)
        {
            this.RemoveUnit(item);
        }
        // Filtering and sorting run once, after all the removals.
        this.RefreshUnitCount(null);
        this.SortUnitList(new Message(string.Empty, CommData.filterAndSortLoader.sortFieldName));
    }
    private void RemoveUnit(DataUnitList.DataUnitItem item)
    {
        // Detached from the grid before it goes back to the pool, so repositioning no longer
        // counts it.
        item.gameObject.transform.parent = null;
        UnitIconRuntimePool.DespawnUnitIcon(item.gameObject);
        item.gameObject = null;
        if (CommData.UnitList.unitIdCounts.ContainsKey(item.unit_id))
        {
            // Counts are decreased only for ids that have an entry.
            CommData.UnitList.unitIdCounts[item.unit_id]--;
        }
        CommData.UnitList.unitItems.Remove(item.member_unit_id);
        // Removing the icon from listPool keeps its count in line with the list for
        // WaitForIconFinished.
        this.listPool.Remove(item.member_unit_id);
    }

    private void AddUnitItem(DataUnitList.DataUnitItem dataUnit)
    {
        // A member unit that is already present is ignored, so its unit_id count is not raised
        // twice.
        if (CommData.UnitList.unitItems.ContainsKey(dataUnit.member_unit_id))
        {
            return;
        }
        CommData.UnitList.unitItems.Add(dataUnit.member_unit_id, dataUnit);

        if (!CommData.UnitList.unitIdCounts.ContainsKey(dataUnit.unit_id))
        {
            CommData.UnitList.unitIdCounts[dataUnit.unit_id] = 1;
        }
        else
        {
            CommData.UnitList.unitIdCounts[dataUnit.unit_id]++;
        }
        // Rebuilt without sorting, so its order stays as it is until the next SortUnitList.
        this.sortedItemList = new List<DataUnitList.DataUnitItem>(CommData.UnitList.unitItems.Values.ToList());
    }

    // data operation
    public IEnumerator fetchUnitDetail(DataUnitList.DataUnitItem unit)
    {
        // Units already marked as fetched are left unchanged. Otherwise the server is asked only
        // when the cache has no detailed entry, and the sync runs either way.
        if (!unit.isFetchedDetail)
        {
            if (!this.IsCacheDataFetchedDetail(unit.unit_id))
            {
                yield return this.StartCoroutine(this.apiShowUnit.request(new object[] { unit.unit_id }));
            }
            this.SyncDetailFromCache(unit);
        }
    }

    public IEnumerator RefreshUnitList()
    {
        // Fetches the list first, so the loop below sees the newest set of units.
        yield return this.StartCoroutine(this.apiUnitList.request());

        List<string> unCachedUnits = new List<string>();
        foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
        {
            if (!item.isFetchedDetail)
            {
                unCachedUnits.Add(item.unit_id);
            }
        }

        // Details for all units not yet fetched are requested in one call, with the API set to run
        // in the background only while that call runs.
        if (unCachedUnits.Count > 0)
        {
            this.apiShowUnit.runInBackground = true;

            yield return this.StartCoroutine(this.apiShowUnit.request(unCachedUnits.ToArray()));

            this.apiShowUnit.runInBackground = false;
        }

        this.UpdateUnitListFromCache();

        //create icons for units that have none yet
        foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
        {
            // Units without an icon are added one by one as separate coroutines, not waited on.
            // Units that have an icon are linked to it again, because the cache update above put
            // new objects in the dictionary.
            if (!this.listPool.ContainsKey(item.member_unit_id))
            {
                ObjectMessage objMsg = new ObjectMessage(string.Empty, item);
                this.StartCoroutine(this.AddUnit(objMsg));
            }
            else
            {
                CommData.UnitList.unitItems[item.member_unit_id].gameObject = this.listPool[item.member_unit_id];
            }
        }
        //check the unit in the Iconkeys,if not in the unitList ,Destroy
        foreach (string unitIconKey in this.listPool.Keys.ToList())
        {
            if (!CommData.UnitList.unitItems.ContainsKey(unitIconKey))
            {
                UnitIconRuntimePool.DespawnUnitIcon(listPool[unitIconKey]);
                this.listPool.Remove(unitIconKey);
            }
        }
    }

    public void SyncDetailFromCache(DataUnitList.DataUnitItem unit)
    {
        // Saves the view state before the unit object is replaced by a copy of the cached data.
        GameObject icongameObject = unit.gameObject;
        bool tempIsSelected = unit.isSelected;
        int tempDataIndex = unit.dataIndex;
        bool tempInParty = unit.inParty;

        // The cache must have an entry for this unit_id, because the lookup below throws
        // otherwise.
        DataUnitLite orgUnit = CommData.UnitList.unitItems[unit.member_unit_id];

        // overwrite lite by cached full data 
        unit = CommData.CachedUnits[unit.unit_id].GetCopy();

        // overwrite cachedUnit by 'lite unit' with specific fields
        var fileds = typeof(DataUnitLite).GetFields();
        // Every public field of DataUnitLite is copied from the stored entry onto the cached copy,
        // so the list's lighter data wins over cached values for those fields.
        foreach (var filed in fileds)
        {
            unit.GetType().GetField(filed.Name).SetValue(unit, filed.GetValue(orgUnit));
        }

        unit.gameObject = icongameObject;
        unit.isSelected = tempIsSelected;
        unit.dataIndex = tempDataIndex;
        unit.isFetchedDetail = true;
        unit.inParty = tempInParty;

        // The skill level is computed again from the skill experience and rarity.
        var csl = VELNELIX.FORMULA.culc_skill_level_from_exp(unit.skill_exp, unit.rarity);
        unit.skill_level = csl;

        // Only the dictionary is updated here; the caller's reference still points to the old
        // object.
        if (!string.IsNullOrEmpty(unit.member_unit_id))
        {
            CommData.UnitList.unitItems[unit.member_unit_id] = unit;
        }
    }

    public void OnCachedUnitDataChanged(string unitId)
    {
        List<DataUnitList.DataUnitItem> updateTargetList = new List<DataUnitList.DataUnitItem>();
        DataUnitList.DataUnitItem unit = null;
        if (CommData.UnitList == null)
        {
            return;
        }
        // Matching units are collected first, because SyncDetailFromCache writes to the
        // dictionary, which cannot change while it is being enumerated.
        foreach (DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values)
        {
            unit = item;
            if (unit.unit_id == unitId)
            {
                updateTargetList.Add(unit);
            }
        }
        foreach (DataUnitList.DataUnitItem item in updateTargetList)
        {
            this.SyncDetailFromCache(item);
        }
    }

    private void UpdateUnitListFromCache()
    {
        // The loop goes over a copy, so entries in the real dictionary can be replaced while
        // looping.
        var snapShot = new Dictionary<string, DataUnitList.DataUnitItem>(CommData.UnitList.unitItems);
        foreach (DataUnitList.DataUnitItem item in snapShot.Values)
        {
            // Units without cached data keep their current entry.
            if (!CommData.CachedUnits.ContainsKey(item.unit_id))
                continue;

            // overwrite lite by cached full data 
            var unit = CommData.CachedUnits[item.unit_id].GetCopy();

            unit.gameObject = item.gameObject;
            unit.isSelected = item.isSelected;
            unit.dataIndex = item.dataIndex;
            // overwrite cachedUnit by 'lite unit' with specific fields
            var fileds = typeof(DataUnitLite).GetFields();
            foreach (var filed in fileds)
            {
                unit.GetType().GetField(filed.Name).SetValue(unit, filed.GetValue(item));
            }

            // The skill level here is computed from the old entry's experience and rarity.
            var csl = VELNELIX.FORMULA.culc_skill_level_from_exp(item.skill_exp, item.rarity);
            unit.skill_level = csl;

            CommData.UnitList.unitItems[unit.member_unit_id] = unit;
        }

        // One save after all entries are replaced.
        CommData.UnitList.save();
    }

    // sort unit item and its gameObject
    private void DisplaySortData(string sortFieldName)
    {
        foreach (DataUnitList.DataUnitItem dataItem in CommData.UnitList.unitItems.Values)
        {
            // Units without an icon are skipped.
            if (dataItem.gameObject != null)
            {
                UnitIconHandler iconHandler = dataItem.gameObject.GetComponent<UnitIconHandler>();
                iconHandler.SetSortData(sortFieldName, dataItem);
            }
        }
    }


    private bool IsCacheDataFetchedDetail(string unitID)
    {
        // Returns false when the cache has no entry, which makes fetchUnitDetail ask the server.
        DataUnitList.DataUnitItem dataUnitItem = CommCtrl.cacheUnit.Get(unitID);
        if (dataUnitItem != null)
        {
            return dataUnitItem.isFetchedDetail;
        }
        return false;
    }
}
