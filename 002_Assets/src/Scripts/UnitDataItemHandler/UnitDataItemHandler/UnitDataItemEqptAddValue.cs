/*
 * Shows each unit stat and its equipment bonus from an object message. For HP, attack, defense and
 * speed in turn, it computes a bonus, writes the stat into the matching base label, and shows or
 * hides the matching bonus label.
 */
using UnityEngine;
using System.Collections.Generic;
using static VELNELIX;

public class UnitDataItemEqptAddValue : MessageBehaviour {
	public List<GameObject> baseValueObj;
	public List<GameObject> addValueObj;

	protected override void OnAwake(){
		// The listener names UnitDataInit by string, so that method name and this string must stay
		// matched; OnDestroy removes the same registration.
		Messenger.RegisterListener(new Listener("UnitList.SetEqptAddValue", gameObject, "UnitDataInit"));
	}

	public void OnDestroy()
	{
		Messenger.RemoveListener("UnitList.SetEqptAddValue", gameObject);
	}

	private void UnitDataInit(ObjectMessage objMsg){
		if(objMsg.obj == null)
		{
			Debug.Log("objMsg.obj == null");
			return;
		}
		// Both lists need at least four entries, indexed 0 HP, 1 attack, 2 defense, 3 speed.
		DataUnitBase data = (DataUnitBase)objMsg.obj;
		int calcAddValue = 0;
		calcAddValue = VELNELIX.FORMULA.calc_equip_value_add (data.baseHP, data.equipmentsMeValue.hp_max_up, data.equipmentsPassiveValue.hp_max_up);
		// The bonus is the formula result plus the unit's own HP-up, minus the passive HP-down,
		// plus the passive fixed HP-up; the shown HP applies the same down and fixed terms to
		// calculatedMaxHP.
		calcAddValue = calcAddValue + data.equipmentsMeValue.hp_max_up - data.equipmentsPassiveValue.max_hp_down + data.equipmentsPassiveValue._fixed_max_hp_up;
		SetUnitData(data.calculatedMaxHP - data.equipmentsPassiveValue.max_hp_down + data.equipmentsPassiveValue._fixed_max_hp_up, calcAddValue, baseValueObj[0], addValueObj[0]);

		calcAddValue = VELNELIX.FORMULA.calc_equip_value_add(data.baseAttack, data.equipmentsMeValue.attack_up, data.equipmentsPassiveValue.attack_up);
		// Attack, defense and speed follow the HP pattern but have no fixed-up term.
		calcAddValue = calcAddValue + data.equipmentsMeValue.attack_up - data.equipmentsPassiveValue.attack_down;
		SetUnitData(data.calculatedAttack - data.equipmentsPassiveValue.attack_down, calcAddValue , baseValueObj[1], addValueObj[1]);

		calcAddValue = VELNELIX.FORMULA.calc_equip_value_add(data.baseDefense, data.equipmentsMeValue.defense_up, data.equipmentsPassiveValue.defense_up);
		calcAddValue = calcAddValue + data.equipmentsMeValue.defense_up - data.equipmentsPassiveValue.defense_down;
		SetUnitData(data.calculatedDefense - data.equipmentsPassiveValue.defense_down, calcAddValue , baseValueObj[2], addValueObj[2]);

		calcAddValue = VELNELIX.FORMULA.calc_equip_value_add(data.baseSpeed, data.equipmentsMeValue.speed_up, data.equipmentsPassiveValue.speed_up);
		calcAddValue = calcAddValue + data.equipmentsMeValue.speed_up - data.equipmentsPassiveValue.speed_down;
		SetUnitData(data.calculatedSpeed - data.equipmentsPassiveValue.speed_down, calcAddValue , baseValueObj[3], addValueObj[3]);
	}

	private void SetUnitData(int baseValue, int addValue, GameObject baseValueObj, GameObject addValueObj, bool isAdd = false){
		if(baseValueObj != null && addValueObj != null){
			if(!isAdd && baseValueObj.GetComponent<UILabel>() != null){
				baseValueObj.GetComponent<UILabel>().text = baseValue.ToString();
			}
			if(addValueObj.GetComponent<UILabel>() != null){
				// A zero bonus hides the label; -5 shows [ffff00](-5)[-] and 12 shows
				// [ffff00](+12)[-].
				if(addValue == 0){
					addValueObj.SetActive(false);
				}else if(addValue<0){
					addValueObj.GetComponent<UILabel>().text = "[ffff00]("+addValue+")[-]";
					addValueObj.SetActive(true);
				}else{
					addValueObj.GetComponent<UILabel>().text = "[ffff00](+"+addValue+")[-]";
					addValueObj.SetActive(true);
				}
			}
		}
	}
}
