/*
 * Filters the unit list by skill_code. It starts at ALL and then takes the skill_code of the unit
 * carried by each UnitPowerUp.UnitSelected message.
 */
using UnityEngine;

public class BtnUnitListSkillFilter : BtnUnitListFilter {
   
    protected override void OnAwake () {
        Messenger.RegisterListener(new Listener("UnitPowerUp.UnitSelected", gameObject, "updateSkill"));
        
        filterCondition = new FilterCondition();
        filterCondition.field = "skill_code";
        filterCondition.value = "ALL";
        
        base.OnAwake();
    }
    
    private void updateSkill(ObjectMessage mObj) {
        DataUnitBase baseUnitData = (DataUnitBase) mObj.obj;
        filterCondition.value = baseUnitData.skill_code;
    }
}
