/*
 * Drives an equipment detail view. When a message selects an equipment item, it looks up the
 * member's copy and its catalog entry. It then points two buttons at equip messages for that
 * item's type, passes the item id with them, and sends the catalog entry to the configured
 * listener objects. It also shows either an equip button or the holding unit's icon. Handlers are
 * registered in OnAwake and removed in OnDestroy, and the stored id lets a later status message
 * refresh the same item.
 */
using UnityEngine;
using System.Collections.Generic;

public class EqptController : MessageBehaviour {
	public GameObject btnEquip;
	public GameObject btnEquipUnit;
	public UnitIconHandler unitIconHandler;
	
	/// <summary>
	/// Groups of objects set in the Inspector; every object in every group receives the catalog
	/// entry as an UpdateData message.
	/// </summary>
	[System.Serializable]public class UnityMsgListeners {
		public GameObject[] listeners;
	}
	public List<UnityMsgListeners> listMsgs = new List<UnityMsgListeners>();
	
	private MessageRegisterHelper msgRegHelper;	
    private string curEqptId = "0";
    private string curEqptCode = "0";
	
	//==============================================
	protected override void OnAwake() {
		msgRegHelper = new MessageRegisterHelper(Messenger);
		msgRegHelper.register(new Listener("EquipmentList.UpdateEqpt", gameObject, "msgUpdateEqpt"));
		msgRegHelper.register(new Listener("EquipmentList.UpdateEquipStatus", gameObject,
											"msgUpdateEquipStatus"));
	}
	
	private void OnDestroy()
	{
		msgRegHelper.unregisterAll();
	}
	
	//==============================================
	private void msgUpdateEqpt(Message msg) {
        // The id is stored before the lookup, so it becomes the current item even when no member
        // copy is found, and later status refreshes use it.
        curEqptId = msg.MessageValue;
        DataMemberEqptAll.MemberEqptBase memEqpt = null;
        DataEquipmentBase.EqptBase eqpt = null;

        memEqpt = CommData.memberEqptAll.getEqpt(curEqptId);
        if(memEqpt!=null) {

            curEqptCode = memEqpt.equipment_code;
            setupEquippedStatus(memEqpt);

            // The button and listener updates need the catalog entry, so nothing below runs when
            // the code is unknown, though the equipped status has already been set.
            eqpt = CommData.eqptList.getDataByCode(curEqptCode);

            if (eqpt != null) {

                ButtonMessageHandler btnHandler1 = btnEquip.GetComponent<ButtonMessageHandler>();
                ButtonMessageHandler btnHandler2 = btnEquipUnit.GetComponent<ButtonMessageHandler>();

                if (btnHandler1 != null) {

                    string equipMsg = string.Empty;

                    switch (eqpt.eqptType) {

                        // For a type other than these three, the button gets an empty message
                        // name.
                        case CommTypes.EnumEqptType.Weapon:
                            equipMsg = "Equipment.OnClickEquipWeapon";
                            break;
                        case CommTypes.EnumEqptType.Armor:
                            equipMsg = "Equipment.OnClickEquipArmor";
                            break;
                        case CommTypes.EnumEqptType.Accessory:
                            equipMsg = "Equipment.OnClickEquipAccessory";
                            break;
                    }

                    btnHandler1.messageName = equipMsg;
                    btnHandler1.messageValue = curEqptId;

                }

                if (btnHandler2 != null) {
                    string equipMsg = string.Empty;

                    switch (eqpt.eqptType) {

                        case CommTypes.EnumEqptType.Weapon:
                            equipMsg = "Equipment.ChangeEqptUnitWeapon";
                            break;
                        case CommTypes.EnumEqptType.Armor:
                            equipMsg = "Equipment.ChangeEqptUnitArmor";
                            break;
                        case CommTypes.EnumEqptType.Accessory:
                            equipMsg = "Equipment.ChangeEqptUnitAccessory";
                            break;
                    }

                    btnHandler2.messageName = equipMsg;
                    btnHandler2.messageValue = curEqptId;
                }

                foreach (UnityMsgListeners m in listMsgs) {
                    foreach (GameObject g in m.listeners) {
                        Messenger.SendToListeners(new ObjectMessage("EquipmentList.UpdateData", eqpt), g);
                    }
                }
            }
        }
	}
	
	private void msgUpdateEquipStatus(Message msg) {
        DataMemberEqptAll.MemberEqptBase memEqpt = CommData.memberEqptAll.getEqpt(curEqptId);
        setupEquippedStatus(memEqpt);
	}

    private void setupEquippedStatus(DataMemberEqptAll.MemberEqptBase memberEqpt) {
        // A unit id of "0" means no unit holds the item, so the equip button appears only then.
        btnEquip.SetActive((memberEqpt.member_unit_id == "0"));
        // Reads the button's state just set, so the button and the icon are always shown opposite
        // to each other.
        unitIconHandler.gameObject.SetActive(!btnEquip.activeSelf);

        if (unitIconHandler.gameObject.activeSelf) {
            // The unit is looked up by the holding unit's id; its icon loads in a coroutine while
            // the level text is set at once.
            DataUnitList.DataUnitItem u = CommData.UnitList.unitItems[memberEqpt.member_unit_id];
            StartCoroutine(unitIconHandler.setUnitIcon(u.unit_id, u.unit_level.ToString()));
            unitIconHandler.setLevelByText(u.unit_level.ToString());
        }
    }
}
