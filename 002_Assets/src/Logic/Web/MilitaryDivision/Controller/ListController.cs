/*
 * Builds the equipment list for one equipment type. GenerateList picks the member's weapon, armor
 * or accessory list, destroys the old cells and adds one cell per entry whose base data is found.
 * Selling goes through the sell controller. On success the sold cell slides away and the owner is
 * notified through OnSellItemSuccess; once the slide ends, the whole list is rebuilt from current
 * data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MilitaryDivision
{
	public class ListController : MonoBehaviour {

		public ListView view;

		public SellEquipmentController sellController;

		public GameObject cellPrefab;

		public Action OnSellItemSuccess;

		private CommTypes.EnumEqptType currentType;

		private EquipListItem selectedSellItem;

		private Vector3 cameraOriPos;

		void Awake () {
			sellController.OnSellSuccess = OnSellSuccessed;
			// The camera's starting position is kept so that each rebuild can restore its y and
			// scroll the list back to its starting height.
			cameraOriPos = view.draggableCamera.gameObject.transform.localPosition;
		}

		public void GenerateList(CommTypes.EnumEqptType nextType) {
			// A request for the type already shown is ignored; RefreshList rebuilds directly when
			// the same type must be redrawn.
			if (currentType == nextType) {
				return;
			}
			
			currentType = nextType;
			RefreshList ();
		}

		private void RefreshList () {
			List<DataMemberEqptAll.MemberEqptBase> memberEquipments = GetMemberEquipments ();
			// For a type with no list, the old cells stay as they are.
			if (memberEquipments == null) {
				return;
			}
			
			RemoveOld ();
			
			DataMemberEqptAll.MemberEqptBase memberEquipment = null;
			DataEquipmentBase.EqptBase eqptBase = null;
			for (int i=0, im=memberEquipments.Count; i<im; i++) {
				memberEquipment = memberEquipments [i];
				if (memberEquipment != null) {
					eqptBase = CommData.eqptList.getDataByCode (currentType, memberEquipment.equipment_code);
					// Tags the entry with the current type, which changes the shared member data
					// itself.
					memberEquipment.equipment_type = currentType;
					if (eqptBase != null) {
						GameObject cell = NGUITools.AddChild (view.listRoot.gameObject, cellPrefab);
						EquipListItem item = cell.GetComponent<EquipListItem> ();
						item.Init (eqptBase, memberEquipment);
						item.OnSellButtonClicked = OnListSellButtonClicked;
						item.OnListClicked = OnListClicked;
						
						UIDragCamera uiDragCamera = cell.GetComponent<UIDragCamera>();
						if (uiDragCamera != null) {
							uiDragCamera.draggableCamera = view.draggableCamera;
						}
					}
				}
				view.listGrid.Reposition ();
			}
			
			Vector3 orgPos = view.draggableCamera.transform.localPosition;
			view.draggableCamera.transform.localPosition = new Vector3 (orgPos.x, cameraOriPos.y, orgPos.z);
		}
		
		private void RemoveOld () {
			Transform child;
			for (int i=0, im=view.listRoot.childCount; i<im; i++) {
				// Takes index 0 on each pass because the child is unparented at once and the next
				// child moves to the front, while Destroy only takes effect at the end of the
				// frame.
				child = view.listRoot.GetChild (0);
				child.parent = null;
				GameObject.Destroy (child.gameObject);
			}
		}

		private List<DataMemberEqptAll.MemberEqptBase> GetMemberEquipments () {
			switch (currentType) {
			case CommTypes.EnumEqptType.Weapon:
				return CommData.memberEqptAll.item.weapon;
			case CommTypes.EnumEqptType.Armor:
				return CommData.memberEqptAll.item.armor;
			case CommTypes.EnumEqptType.Accessory:
				return CommData.memberEqptAll.item.accessory;
			default:
				return null;
			}
		}

		private void OnListClicked () {
			MessageBox.Confirm confirmWindow = new MessageBox.Confirm () {
				confirmButtonLabel = Localization.instance.Get ("common_yes"),
				cancelButtonLabel = Localization.instance.Get ("common_no"),
				contentLabel = Localization.instance.Get ("sc_warehourse_check_goto_equipment"),
				OnConfirmButtonClicked = () => {
					MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_equipment"), null);
				}
			};
			confirmWindow.Display ();
		}

		private void OnListSellButtonClicked (EquipListItem item, DataMemberEqptAll.MemberEqptBase equipment) {
			selectedSellItem = item;
			sellController.OnSellEquipment (equipment);
		}

		private void OnSellSuccessed () {
			// Slides the sold cell to x -640 over 0.3 s; the cell is removed and the list rebuilt
			// only in the completion callback.
			Vector3 to = new Vector3 (-640, selectedSellItem.transform.localPosition.y, 0);
			CommMethods.GameObjectTweenMove (selectedSellItem.gameObject, OnRemoveSellItemCompleted, to, 0.3f);
			
			if (OnSellItemSuccess != null) {
				OnSellItemSuccess.Invoke ();
			}
		}
		
		private void OnRemoveSellItemCompleted () {
			if (selectedSellItem != null) {
				GameObject.Destroy (selectedSellItem.gameObject);
			}
			selectedSellItem = null;
			RefreshList ();
		}
	}
}
