using UnityEngine;

/// <summary>
/// Subclasses must assign authorTxt in InitReference, because UnitSelect writes to it
/// unconditionally.
/// </summary>
public abstract class CProcess{
	protected UISprite iconTexture;
	
	protected Transform weapon_trans;
	protected Transform armor_trans;
	protected Transform accessorry_trans;

	protected UILabel authorTxt;
	protected UILabel titleTxt;
	protected UILabel lbSkillTurn;
	protected UILabel leaderSkillName;
	protected UILabel leaderSkillContent;


	public virtual bool ProtectButtonState{ get; set; }

	public virtual void InitReference(Transform root){
		iconTexture		= root.Find("Element Image").GetComponent<UISprite>();
		weapon_trans	= root.Find("Eqpt List/Eqpt Weapon");
		armor_trans		= root.Find("Eqpt List/Eqpt Armor");
		accessorry_trans = root.Find("Eqpt List/Eqpt Accessory");
	}
	public virtual void UnitSelect(DataUnitBase selectUnit){
        // This first send goes out without a target and with a null payload. The per-slot sends
        // below then target each slot's own object.
        MessageManager.Instance.SendToListeners(new ObjectMessage("EquipmentList.UpdateData", null), null);
		iconTexture.spriteName = "ico_element_" + selectUnit.element_type;
		// An empty code skips that slot, so the slot keeps whatever it last showed.
		if(weapon_trans != null && selectUnit.weapon_code!=string.Empty){
			DataEquipmentBase.EqptBase eqptData = CommData.eqptList.getDataByCode(selectUnit.weapon_code);
			MessageManager.Instance.SendToListeners(new ObjectMessage("EquipmentList.UpdateData", eqptData), weapon_trans.gameObject);
		}
        
        if (armor_trans != null && selectUnit.armor_code!=string.Empty){
            DataEquipmentBase.EqptBase eqptData = CommData.eqptList.getDataByCode(selectUnit.armor_code);
            MessageManager.Instance.SendToListeners(new ObjectMessage("EquipmentList.UpdateData", eqptData), armor_trans.gameObject);
        }
        if(accessorry_trans != null && selectUnit.accessory_code!=string.Empty){
            DataEquipmentBase.EqptBase eqptData = CommData.eqptList.getDataByCode(selectUnit.accessory_code);
            MessageManager.Instance.SendToListeners(new ObjectMessage("EquipmentList.UpdateData", eqptData), accessorry_trans.gameObject);
        }
		authorTxt.text = selectUnit.creator_name + "/"+ selectUnit.title_name;
	}

	/// <summary>
	/// Only processes that look up the leader skill labels in InitReference may call this.
	/// </summary>
	protected void SetSkillLabel(DataUnitBase selectUnit) {
		//set leader skill name and description
		if(string.IsNullOrEmpty(selectUnit.leader_skill_name))
		{
			leaderSkillName.text = Localization.instance.Get("sc_common_text_leaderskill_content");
		}else{
			leaderSkillName.text = selectUnit.leader_skill_name;
		}
		if(string.IsNullOrEmpty(selectUnit.leader_skill_description)){
			leaderSkillContent.text = string.Empty;
		}else{
			leaderSkillContent.text = selectUnit.leader_skill_description;
		}
	}
}
