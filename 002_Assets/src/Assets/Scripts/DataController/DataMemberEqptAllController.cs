/*
 * Adds owned equipment items to the shared CommData.memberEqptAll lists and assigns them to units.
 * addEquipment looks up the item's equipment code in CommData.eqptList and hands the item to the
 * add method for its weapon, armor or accessory type. Each add method appends the item to its list
 * and broadcasts it through MessageManager so that views can update. setMemberUnitId only changes
 * the owner field of an item that is already in the data, and it sends no message.
 */
using UnityEngine;

public class DataMemberEqptAllController {

    public DataMemberEqptAll dataMemberEqptAll{
        get{return CommData.memberEqptAll;}
    }
    
    public bool addEquipment(DataMemberEqptAll.MemberEqptBase newEqpt, bool raiseMessage){
        if(newEqpt != null){
            DataEquipmentBase.EqptBase eqptBase = CommData.eqptList.getDataByCode( newEqpt.equipment_code );
            
            // An unknown code, or a type outside the three handled cases, falls through to false,
            // and nothing is added.
            if( eqptBase != null ){
                switch(eqptBase.eqptType){
                    case CommTypes.EnumEqptType.Weapon:
                        return addWeapon(newEqpt, raiseMessage);
                    case CommTypes.EnumEqptType.Armor:
                        return addArmor(newEqpt, raiseMessage);
                    case CommTypes.EnumEqptType.Accessory:
                        return addAccessory(newEqpt, raiseMessage);
                }
            }
        }
        return false;
    }
    
    public bool addWeapon(DataMemberEqptAll.MemberEqptBase newEqpt, bool raiseMessage){
        if(newEqpt != null){
            this.dataMemberEqptAll.item.weapon.Add(newEqpt);
            // Listeners of MemberEqptAll.AddWeapon receive the added item itself as the message
            // object.
            MessageManager.Instance.SendToListeners(new ObjectMessage("MemberEqptAll.AddWeapon", newEqpt), null);
            return true;
        }
        
        return false;
    }
    
    public bool addArmor(DataMemberEqptAll.MemberEqptBase newEqpt, bool raiseMessage){
        if(newEqpt != null){
            this.dataMemberEqptAll.item.armor.Add(newEqpt);
            MessageManager.Instance.SendToListeners(new ObjectMessage("MemberEqptAll.AddArmor", newEqpt), null);
            return true;
        }
        
        return false;
    }

    
    public bool addAccessory(DataMemberEqptAll.MemberEqptBase newEqpt, bool raiseMessage){
        if(newEqpt != null){
            this.dataMemberEqptAll.item.accessory.Add(newEqpt);
            MessageManager.Instance.SendToListeners(new ObjectMessage("MemberEqptAll.AddAccessory", newEqpt), null);
            
            return true;
        }
        
        return false;
    }

    public bool setMemberUnitId(string memberEqptId, string memberUnitId){
        
        // The method returns false when no item has the given id.
        DataMemberEqptAll.MemberEqptBase targetEqpt = this.dataMemberEqptAll.getEqpt(memberEqptId);
        
        if(targetEqpt != null){
            targetEqpt.member_unit_id = memberUnitId;
            return true;
        }
        return false;
    }
}
