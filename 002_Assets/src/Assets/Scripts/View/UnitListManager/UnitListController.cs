/*
 * Drives the unit list view: it holds the filtered and sorted slice of CommData.UnitList that the
 * view shows, and keeps each cell's icon state in line with party and selection changes. Init
 * builds cells from the data and restores the saved sort field and filter. It then runs
 * SortAndFilterUnit, which first reconciles cells with the data, then filters, sorts and hands the
 * result to the view. Adding and removing units re-run that pipeline only while displayStatus is
 * true; a filter message always re-runs it, while a sort message only re-sorts the last filtered
 * list. Fields and properties used for filtering, sorting and party slots are looked up by name
 * through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Debug = UnityEngine.Debug;

namespace GALVOVAN.ViewUnitList
{
	public class UnitListController : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Used when PlayerPrefs holds no saved DefaultSortField.
		/// </summary>
		private const string DEFAULT_SORT_FIELD = "member_unit_id";

		public UnitListView view;

		private MessageRegisterHelper msgRegHelper;

		/// <summary>
		/// Name of the field or property that SortUnit orders by, highest value first.
		/// </summary>
		private string sortField = string.Empty;

		private List<DataUnitList.DataUnitItem> commUnitData;

		/// <summary>
		/// Current filtered and sorted slice shown by the view; SortAndFilterUnit rebuilds it and
		/// SortUnit reorders it.
		/// </summary>
		private List<DataUnitList.DataUnitItem> sortedItemList;

		/// <summary>
		/// Last filter message; its obj is the FilterCondition that FilterUnitList reads on every
		/// rebuild.
		/// </summary>
		private ObjectMessage recordFilterMessage;

		/// <summary>
		/// Set by DisplayUnitList; while false, adding or removing units updates the cells without
		/// re-sorting.
		/// </summary>
		private bool displayStatus;

		private void Awake()
		{
			this.msgRegHelper = new MessageRegisterHelper(MessageManager.Instance);
			// Listeners go through the helper so that OnDestroy can unregister all of them at
			// once.
			this.msgRegHelper.register(new Listener("UnitList.Sort", this.gameObject, "MessageEventSortUnitList"));
			this.msgRegHelper.register(new Listener("UnitList.Filter", this.gameObject, "MessageEventFilterUnitList"));
			this.msgRegHelper.register(new Listener("UnitList.AddUnit", this.gameObject, "MessageEventAddUnit"));
			this.msgRegHelper.register(new Listener("UnitList.RefreshUnitCount", this.gameObject, "MessageEventRefresh"));
			this.msgRegHelper.register(new Listener("UnitList.UpdateExtraIcon", this.gameObject, "MessageEventUpdateIconExtra"));
		}

		private void OnDestroy()
		{
			this.msgRegHelper.unregisterAll();
		}

		public void Init()
		{
			if (!this.IsHaveUnitData)
			{
				return;
			}
			
			// commUnitData is a snapshot taken at Init time; later steps read CommData directly.
			this.commUnitData = CommData.UnitList.unitItems.Values.ToList<DataUnitList.DataUnitItem>();
			this.view.InitUnitListCell(this.commUnitData);
			// The sort field and filter must be set before SortAndFilterUnit, which reads both.
			this.InitSortField();
			this.InitFilterMessage();
			this.SortAndFilterUnit();
			this.InitParty();
		}

        private void InitFilterMessage()
        {
            // The stored filter name is mapped to a condition value on element_type; the value
            // "ALL" disables filtering in FilterUnitList.
            string fieldName = DialogFilterAndSortHandler.FilterNameToConditionName(CommData.filterAndSortLoader.filterFieldName);
            FilterCondition fc = new FilterCondition { field = "element_type", value = fieldName };
            this.recordFilterMessage = new ObjectMessage(string.Empty, fc);
        }

		private void InitSortField()
		{
			this.sortField = UnityEngine.PlayerPrefs.GetString("DefaultSortField", UnitListController.DEFAULT_SORT_FIELD);
		}

		private void InitParty()
		{
			List<string> party = new List<string>();
			
			foreach (DataMemberParty.Item item in DataMemberPartyList.instance.parties.Values)
			{
				for (int index = 1; index <= 5; index++)
				{
					// Each party has slots member_unit_1_id to member_unit_5_id, read by name, and
					// "0" marks an empty slot; e.g. slots 12,0,0,7,0 add "12" and "7".
					string unitID = item.GetType().GetField("member_unit_" + index + "_id").GetValue(item).ToString();
					if (unitID != "0")
					{
						party.Add(unitID);
					}
				}
			}
			
			this.SetPartyUnit(party);
		}

        private bool IsHaveUnitData
        {
            get
            {
                bool haveData = CommData.UnitList != null;
                if (!haveData)
                {
                    Debug.LogWarning("data CommonData.UnitList could not found");
                }
                return haveData;
            }
        }

		private void MessageEventSortUnitList(Message msg)
		{
			// An empty value keeps the current field. Only the existing sortedItemList is
			// reordered, without re-filtering, so it must already have been built by
			// SortAndFilterUnit.
			if (msg != null && msg.MessageValue != string.Empty)
			{
				this.sortField = msg.MessageValue;
			}
            this.SortUnit(ref this.sortedItemList);
			this.ExecuteViewSortUnitIcon();
		}

		private void MessageEventFilterUnitList(ObjectMessage msg)
		{
            this.recordFilterMessage = msg;
			this.SortAndFilterUnit();
		}

		private void MessageEventAddUnit(ObjectMessage msg)
		{
			DataUnitList.DataUnitItem item = (DataUnitList.DataUnitItem)msg.obj;

			// The unit_id is recorded as fetched in the locally stored collection before the item
			// joins CommData and gets a cell.
			DataCollectionUnitList unitList = LocalStorage<DataCollectionUnitList>.LoadFromJson();
			unitList.Add(item.unit_id, isFetchedDetail: true);

			CommData.UnitList.Add(item);
			this.view.AddUnit(item);

			if (this.displayStatus == true)
			{
				this.SortAndFilterUnit();
			}
		}

		private void MessageEventRefresh(Message msg)
		{
			this.ExecuteViewSortUnitIcon();
		}

		private void MessageEventUpdateIconExtra(ObjectMessage objMsg)
		{
			DataUnitBase unitBase = (DataUnitBase)objMsg.obj;
			UnitListCell cell = this.view.unitCellList.Where(iconCell => iconCell.UnitData.member_unit_id == unitBase.member_unit_id).FirstOrDefault();
			cell.UpdateIconExtra();
		}

		/// <summary>
		/// SetSpecifyUnitIconStatus
		/// </summary>
		public void SetSpecifyUnitIconStatus(DataUnitBase unit, BtnUnitIconHandler.UnitIconStatus status)
		{
            this.SetSpecifyUnitIconStatusByMemberID(unit.member_unit_id, status);
		}

        public void SetSpecifyUnitIconStatusByMemberID(string memberUnitID, BtnUnitIconHandler.UnitIconStatus status)
        {
            // Cells are matched by member_unit_id; an unknown id only logs a warning.
            UnitListCell unitCell = this.view.unitCellList.Where(iconCell => iconCell.UnitData.member_unit_id == memberUnitID).FirstOrDefault();
            if (unitCell == null)
            {
                Debug.LogWarning("can not find icon => " + memberUnitID);
                return;
            }
            unitCell.SetUnitIconStatus(status);
        }

		/// <summary>
		/// RemoveUnitByUnitIDs
		/// </summary>
		public void RemoveUnitByUnitIDs(List<string> unitIds)
		{
			List<DataUnitList.DataUnitItem> units = CommData.UnitList.unitItems.Values.ToList<DataUnitList.DataUnitItem>();
			
			foreach (string id in unitIds)
			{
				foreach (DataUnitList.DataUnitItem item in units)
				{
					if (item.unit_id == id)
					{
						CommData.UnitList.Remove(item.member_unit_id);
					}
				}
			}
			
			if (this.displayStatus == true)
			{
				this.SortAndFilterUnit();
			}
		}

		/// <summary>
		/// UpdateUnitIcon
		/// </summary>
		public void UpdateUnitIcon(DataUnitList.DataUnitItem oldUnit, DataUnitList.DataUnitItem convertUnit)
		{
			// Rebinds the first cell whose data has oldUnit's member_unit_id; the one-argument
			// form uses the same unit both for the lookup and as the new data.
			foreach (UnitListCell cell in this.view.unitCellList)
			{
				if (cell.UnitData.member_unit_id == oldUnit.member_unit_id)
				{
					cell.UpdateUnit(convertUnit);
					break;
				}
			}
		}

        public void UpdateUnitIcon(DataUnitList.DataUnitItem convertUnit)
        {
            this.UpdateUnitIcon(convertUnit, convertUnit);
        }

		/// <summary>
		///  SetPartyUnit
		/// </summary>
		public void SetPartyUnit(List<string> party)
		{
			List<DataUnitList.DataUnitItem> unitList = CommData.UnitList.unitItems.Values.ToList<DataUnitList.DataUnitItem>();
			
			foreach (DataUnitList.DataUnitItem item in unitList)
			{
				// inParty is set on every entry, true exactly when its member_unit_id is in party.
				item.inParty = party.Contains(item.member_unit_id);
			}
			
			// Every cell is reset to AVAILABLE, which clears earlier SELECTED states, and then
			// shows its data's party flag.
			foreach (UnitListCell cell in this.view.unitCellList)
			{
				cell.SetUnitIconStatus(BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
				cell.SetInParty(cell.UnitData.inParty);
			}
		}
        
        /// <summary>
        /// SetPartyRemoveButtonStatus
        /// </summary>
        public void SetPartyRemoveButtonStatus(bool status, Action callBack)
        {
            // In both branches the view is laid out again with the current list and sort field,
            // after the remove icon is added or removed.
            if (status)
            {
                this.view.AddPartyRemoveIcon(callBack);
                this.view.SortAndFilter(this.sortedItemList, this.sortField);
            }
            else
            {
                this.view.RemovePartyRemoveIcon();
                this.view.SortAndFilter(this.sortedItemList, this.sortField);
            }
        }

		public void SetPartyDark(Party currentParty, int leftCost)
		{
			// The collected values are the members' unitId as strings and are compared below with
			// each cell's unit_id. A cell sharing a unit_id with a party member is therefore
			// blocked even when it is not in the party.
			List<string> partyMemberUnitId = new List<string>();
			foreach (MemberUnit item in currentParty.memberList)
			{
				if (item != null)
				{
					partyMemberUnitId.Add(item.unitId.ToString());
				}
			}

			foreach (UnitListCell cell in this.view.unitCellList)
			{
				if (currentParty.HasUnit(cell.UnitData.member_unit_id))
				{
					//在隊伍內
					cell.SetInParty(true);
					cell.SetUnitIconStatus(BtnUnitIconHandler.UnitIconStatus.SELECTED);
					// Cell names are parsed as integers, so they must be numeric; a name below 5
					// asks the camera to scroll to the top.
					if (int.Parse(cell.name) < 5)
					{
						//在隊伍欄位
						MessageManager.Instance.SendToListeners(new Message("CommonUI.DragCameraScrollToTop", string.Empty));
					}
				}
				else
				{
					//不在隊伍內
					cell.SetInParty(false);
					if (cell.UnitData.cost <= leftCost && cell.UnitData.isMaterial == false)
					{
						cell.SetUnitIconStatus(BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
					}
				}
				
				// This check runs after both branches and overrides them; e.g. with leftCost 10, a
				// cell costing 12 or a material cell ends SELECTED whether or not it is in the
				// party.
				if (cell.UnitData.cost > leftCost || cell.UnitData.isMaterial || partyMemberUnitId.Contains(cell.UnitData.unit_id))
				{
					//超Cost、是素材
					cell.SetUnitIconStatus(BtnUnitIconHandler.UnitIconStatus.SELECTED);
				}
			}
		}

		public void SetAllSelectedButtonStatus(List<string> selectedList)
		{
			foreach (UnitListCell cell in this.view.unitCellList)
			{
				if (selectedList.Contains(cell.UnitData.member_unit_id))
				{
					cell.SetUnitIconStatus(BtnUnitIconHandler.UnitIconStatus.SELECTED);
				}
				else
				{
					cell.SetUnitIconStatus(BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
				}
			}
		}

		/// <summary>
		///  DisplayUnitSelectedOrder
		/// </summary>
		public void DisplayUnitSelectedOrder(List<DataUnitList.DataUnitItem> units)
		{
			// The order follows list position even when a unit has no cell, so for [a, b, c] with
			// no cell for b, a shows 1 and c shows 3.
			int order = 1;
			foreach (DataUnitList.DataUnitItem unit in units)
			{
				UnitListCell cell = this.view.unitCellList.Where(iconCell => iconCell.UnitData.member_unit_id == unit.member_unit_id).FirstOrDefault();
				if (cell != null)
				{
					cell.SetSelectedNumber(order);
				}
				order++;
			}
		}

		/// <summary>
		/// RemoveUnit
		/// </summary>
		public void RemoveUnit(List<DataUnitList.DataUnitItem> dataItems)
		{
			foreach (UnitListCell cell in this.view.unitCellList)
			{
				// Cells are matched through List.Contains on their data objects, not by member id.
				if (dataItems.Contains(cell.UnitData))
				{
					cell.Remove();
				}
			}

			if (this.displayStatus == true)
			{
				this.SortAndFilterUnit();
			}
		}
        
        public void ShowSkillExpUpIcon(Dictionary<string, bool> paramList)
        {
            foreach (UnitListCell cell in this.view.unitCellList)
            {
				if (paramList.ContainsKey(cell.UnitData.member_unit_id))
                {
					cell.ShowSkillExpUpIcon(paramList[cell.UnitData.member_unit_id]);
                }
            }
        }

		public void RefreshUnitList()
		{
			List<DataUnitList.DataUnitItem> unitList = CommData.UnitList.unitItems.Values.ToList<DataUnitList.DataUnitItem>();
			// Each cell is rebound to the current entry with the same member_unit_id, since merges
			// replace entries in CommData with new objects; party flags are then reapplied.
			foreach (UnitListCell cell in this.view.unitCellList)
			{
                foreach (DataUnitList.DataUnitItem item in unitList)
				{
					if (item.member_unit_id == cell.UnitData.member_unit_id)
					{
						cell.UnitData = item;
						break;
					}
				}
			}
			this.InitParty();
		}

		public void DisplayUnitList(bool state)
		{
			this.displayStatus = state;
			if (state == true)
			{
				this.SortAndFilterUnit();
			}
			else
			{
				this.view.DisplayOff();
			}
		}

		private void SortAndFilterUnit()
		{
			// The list is rebuilt from all data each time, and cells are reconciled before
			// filtering so the view has a cell for every entry.
			this.sortedItemList = CommData.UnitList.unitItems.Values.ToList<DataUnitList.DataUnitItem>();

            this.SyncViewUnitAndCommDataUnit();
            this.FilterUnitList(ref this.sortedItemList);
			this.SortUnit(ref this.sortedItemList);

			this.ExecuteViewSortUnitIcon();
		}

		private void FilterUnitList(ref List<DataUnitList.DataUnitItem> dataList)
		{
			FilterCondition fc = null;
			if (this.recordFilterMessage.obj != null)
			{
				fc = (FilterCondition)this.recordFilterMessage.obj;
			}

			// The value "ALL" keeps everything. Otherwise the named field is read by reflection
			// and compared as a string; e.g. field element_type with value "2" keeps units whose
			// element_type prints as "2".
			if (fc.value != "ALL")
			{
				dataList = dataList.Where(item => item.GetType().GetField(fc.field).GetValue(item).ToString() == fc.value).ToList<DataUnitList.DataUnitItem>();
			}
		}

		private void SortUnit(ref List<DataUnitList.DataUnitItem> dataList)
		{
            // OrderBy is a stable sort, so the second orderby sorts by field value descending and
            // leaves ties in unit_id order; e.g. values 5,5,3 with ids B,A,C give A,B,C.
            var q = from unitData in dataList
                    orderby unitData.unit_id
                    orderby GetFieldValue(unitData, this.sortField) descending
                    select unitData;
            // The result is stored in sortedItemList directly, which is also the list that both
            // callers pass.
            this.sortedItemList = q.ToList<DataUnitList.DataUnitItem>();
		}
        
        /// <summary>
        /// Looks up a field first, then a property; a missing member or a null value sorts as 0.
        /// Convert.ToSingle turns numbers and numeric strings into a float, so the id "1203" sorts
        /// as 1203, while a non-numeric string throws FormatException.
        /// </summary>
        private float GetFieldValue(object obj, string fieldName)
        {
            object value = null;
            FieldInfo fieldInfo = obj.GetType().GetField(fieldName);
            if (fieldInfo != null)
            {
                value = fieldInfo.GetValue(obj);
            }
            else
            {
                PropertyInfo propertyInfo = obj.GetType().GetProperty(fieldName);
                if (propertyInfo != null)
                {
                    value = propertyInfo.GetValue(obj, null);
                }
            }
            
            if (value == null)
            {
                return 0;
            }

            return Convert.ToSingle(value);
        }

		private void ExecuteViewSortUnitIcon()
		{
			Debug.Log("enter execute view sort unit icon");
			this.view.SortAndFilter(this.sortedItemList, this.sortField);

            // The counter text is the number of shown units over the member's limit; e.g. 37 units
            // left after filtering with a limit of 100 gives "37/100".
            string countMessage = this.sortedItemList.Count.ToString() + "/" + CommData.MemberMe.item.max_unit_count;
			MessageManager.Instance.SendToListeners(new Message("UnitList.UpdateUnitCount", countMessage));

            MessageManager.Instance.SendToListeners(new Message("Utility.VariableWindow", string.Empty));

            MessageManager.Instance.SendToListeners(new Message("CommonUI.DragCameraScrollToTop", string.Empty));
		}

        private void SyncViewUnitAndCommDataUnit()
        {
            Debug.Log("===== Enter Sync ViewUnit And CommData.UnitList =====");
            // Works in two passes: first drop cells whose member_unit_id has no entry, then add
            // cells for entries that have none; the nested scans make each pass proportional to
            // cells times entries.
            List<DataUnitList.DataUnitItem> unitList = new List<DataUnitList.DataUnitItem>(CommData.UnitList.unitItems.Values.ToList<DataUnitList.DataUnitItem>());
            List<UnitListCell> removedUnit = new List<UnitListCell>();

            bool exist = false;

            //check ViewUnit is in CommUnit
            foreach (var viewUnit in this.view.unitCellList)
            {
                exist = false;
                foreach (var unit in unitList)
                {
                    if (unit.member_unit_id == viewUnit.UnitData.member_unit_id)
                    {
                        exist = true;
                        break;
                    }
                }

                if (!exist)
                {
                    // need remove view unit
                    removedUnit.Add(viewUnit);
                }
            }

            // Removals are applied after the scan, because removing from unitCellList inside its
            // own foreach would throw.
            foreach (var unit in removedUnit)
            {
                this.view.unitCellList.Remove(unit);
                unit.Remove();
                // Each stale cell leaves the list, runs its own Remove and then has its GameObject
                // destroyed.
                UnityEngine.Object.Destroy(unit.gameObject);
                Debug.Log("Sync Unit , Remove Unit :" + unit.UnitData.unit_id);
            }

            //check CommUnit is in ViewUnit
            foreach (var unit in unitList)
            {
                exist = false;
                foreach (var viewUnit in this.view.unitCellList)
                {
                    if (unit.member_unit_id == viewUnit.UnitData.member_unit_id)
                    {
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    // need add unit
                    this.view.AddUnit(unit);
                    Debug.Log("Sync Unit , Add Unit :" + unit.unit_id);
                }
            }
        }
	}
}
