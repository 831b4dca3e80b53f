/*
 * Lays out unit icons in a five-column grid of 115-unit cells under rootUnitList, and parks hidden
 * ones under preparationRoot. InitUnitListCell builds one cell per data item plus ten invisible
 * padding objects. SortAndFilter then shows only the cells whose member_unit_id is in the filtered
 * list, placing each by its list index, and re-places the padding. An optional party-remove icon
 * takes slot 0 and shifts every other slot by one. Each cell's name holds its unshifted index, so
 * the add and remove icon methods can re-place children by parsing their names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 618
namespace GALVOVAN.ViewUnitList
{
	public class UnitListView : MonoBehaviour
	{
		public List<UnitListCell> unitCellList { get; set; }
		public const string MSG_ACTIVE_PARTY_REMOVE_ICON = "UnitListView.ActivePartyRemoveIcon";
		
		
		public Transform rootUnitList;
		public Transform preparationRoot;
		public GameObject partyRemoveIconPrefab;
		
		private List<GameObject> emptyGObjList;
		private int displayUnitCount;
		private GameObject partyRemoveUnitIcon;
		
		private void Awake ()
		{
			unitCellList = new List<UnitListCell> ();
			emptyGObjList = new List<GameObject> ();
			
			MessageManager.Instance.RegisterListener (new Listener(MSG_ACTIVE_PARTY_REMOVE_ICON, gameObject, "ActivePartyRemoveIcon"));
		}
		
		/// <summary>
		/// Clears whatever children rootUnitList already holds when the component starts.
		/// </summary>
		private void Start ()
		{
			
			foreach (Transform tf in rootUnitList) {
				NGUITools.Destroy(tf.gameObject);
			}
			
		}
		
		private void OnDestroy ()
		{
			MessageManager.Remove (MSG_ACTIVE_PARTY_REMOVE_ICON, gameObject);
		}
		
		
		public void InitUnitListCell (List<DataUnitList.DataUnitItem> data)
		{
			var index = 0;
			foreach (var unitData in data) {
				GenerateIcon (index, unitData);
				index++;
			}
			
			// Padding objects get large numeric names so the int.Parse calls in the icon methods
			// succeed on them too.
			var emptyNum = 2147483627;
			for (var k = 0; k < 10; k++) {
				var gameobject = new GameObject (emptyNum.ToString ());
				emptyGObjList.Add (gameobject);
				gameobject.transform.parent = rootUnitList;
				gameobject.transform.localScale = Vector3.one;
				var boxCol = gameobject.AddComponent<BoxCollider> ();
				// The collider matches one grid cell, so drags that start on empty slots still
				// reach NEDUIDragCamera.
				boxCol.size = new Vector3 (115, 115, 0);
				var sprite = gameobject.AddComponent<SpriteRenderer> ();
				sprite.color = new Color (0, 0, 0, 0);
				gameobject.AddComponent<NEDUIDragCamera>();
				
				gameobject.SetActive (true);
				emptyNum++;
			}
		}
		
		public void SortAndFilter (List<DataUnitList.DataUnitItem> data, string sortField)
		{
			displayUnitCount = data.Count;
			foreach (UnitListCell unitListCell in unitCellList) {
				// A cell with no match in data gets null here and is hidden below.
				var currDispData = data.Where (unitItem => unitItem.member_unit_id == unitListCell.UnitData.member_unit_id).FirstOrDefault ();
				var active = currDispData != null;
				unitListCell.SetActive (active);
				
				if (active) {
					var index = data.IndexOf (currDispData);
					
					// 部隊削除ボタンを表示している時は表示開始位置を1つずらす
					if (partyRemoveUnitIcon != null) {
						index++;
					}

					SetPositionByIndex (index, unitListCell.gameObject);
					// The name keeps the unshifted index, even when the remove icon has moved the
					// cell one slot along.
					unitListCell.name = data.IndexOf (currDispData).ToString();
					unitListCell.SetSortField (sortField);

					unitListCell.SetUnitIconStatus (BtnUnitIconHandler.UnitIconStatus.AVAILABLE);
				} else {
					unitListCell.transform.parent = preparationRoot;
				}

				// Matches the cell's layer to whichever root it now sits under.
				UITools.setLayer (unitListCell.gameObject, unitListCell.transform.parent.gameObject.layer);	
			}
			
			if (partyRemoveUnitIcon == null) {
				ActiveEmptyObject (data.Count);
			} else {
				ActiveEmptyObject (data.Count + 1);
			}
			
		}
		
		public void AddUnit (DataUnitList.DataUnitItem data)
		{
			GenerateIcon (data);
		}
		
		public void AddPartyRemoveIcon (Action clickCallBack)
		{
			
			// Shifts every child one slot right to free slot 0, padding included;
			// ActiveEmptyObject re-places the padding afterwards.
			foreach (Transform childTf in rootUnitList) {
				SetPositionByIndex (int.Parse (childTf.name) + 1, childTf.gameObject);
			}
			
			if (partyRemoveUnitIcon == null) {
				partyRemoveUnitIcon = Instantiate (partyRemoveIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			}
			partyRemoveUnitIcon.transform.name = "-1";
			
			UITools.setLayer (partyRemoveUnitIcon, rootUnitList.gameObject.layer);
			
			UIEventListener.Get (partyRemoveUnitIcon).onClick = delegate(GameObject go) {
				if (clickCallBack != null) {
					clickCallBack ();
				}
			};
			
			SetPositionByIndex (0, partyRemoveUnitIcon);
			
			ActiveEmptyObject (displayUnitCount + 1);
			
		}
		
		public void RemovePartyRemoveIcon ()
		{
			if (partyRemoveUnitIcon != null) {
				// Destroy is deferred, so the icon is first moved out of rootUnitList to keep the
				// loop below from placing it.
				partyRemoveUnitIcon.transform.parent = preparationRoot;
				Destroy (partyRemoveUnitIcon);
				partyRemoveUnitIcon = null;
			}
			
			foreach (Transform childTf in rootUnitList) {
				SetPositionByIndex (int.Parse (childTf.name), childTf.gameObject);
			}
			
			ActiveEmptyObject (displayUnitCount);
		}
		
		public void ActivePartyRemoveIcon (Message m)
		{
			if (partyRemoveUnitIcon == null) {
				return;
			}
			
			// The message value must be a "True" or "False" string, or bool.Parse throws.
			var state = bool.Parse(m.MessageValue);
			var button = partyRemoveUnitIcon.GetComponent<UIButton>();
			if (button == null) {
				return;
			}
			
			button.isEnabled = state;
			button.UpdateColor(state, true);
		}
		
		public void DisplayOff ()
		{
			foreach (UnitListCell unitListCell in unitCellList) {
				unitListCell.SetActive (false);
			}
		}

		
		private GameObject GenerateIcon (int index, DataUnitList.DataUnitItem unitData)
		{
			
			var obj = GenerateIcon (unitData);
			SetPositionByIndex (index, obj);
			
			return obj;
		}
		
		private GameObject GenerateIcon (DataUnitList.DataUnitItem unitData)
		{
			
			var obj = new GameObject ();
			obj.transform.parent = preparationRoot;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			
			var w = obj.AddComponent<UIWidget> ();
			w.height = w.width = 115;
			
			var unitListCell = obj.AddComponent<UnitListCell> ();
			
			unitListCell.Init (unitData);
			unitCellList.Add (unitListCell);
			
			return obj;
		}
		
		/// <summary>
		/// Reparents obj to rootUnitList and sets its grid position. For example, index 7 gives
		/// column 2 and row 1, so (230, -115).
		/// </summary>
		private void SetPositionByIndex (int index, GameObject obj)
		{

			obj.transform.parent = rootUnitList;
			obj.transform.localScale = Vector3.one;
			
			var xPos = ((index % 5) * 115);
			var yPos = -((int)(index / 5) * 115);
			
			obj.transform.localPosition = new Vector3( xPos, yPos, 0);
		}
		
		/// <summary>
		/// Fills the rest of the last partial row plus one more full row. For example, unitCount 7
		/// gives 5 - 2 = 3, which is raised to 8, so padding covers slots 7 through 14. For
		/// unitCount 10 it gives 5, covering slots 10 through 14.
		/// </summary>
		private void ActiveEmptyObject (int unitCount)
		{
			
			var index = 0;
			
			// This count is at most 9, so the ten padding objects are always enough.
			var emptyNum = 5 - (unitCount % 5);
			if (emptyNum < 5) {
				emptyNum += 5;
			}
			
			foreach (GameObject emptyGObj in emptyGObjList) {
				if (index < emptyNum) {
					emptyGObj.SetActive (true);
					SetPositionByIndex (index + unitCount, emptyGObj);
				} else {
					emptyGObj.SetActive (false);
				}
				index++;
			}
			
		}
	}

}
