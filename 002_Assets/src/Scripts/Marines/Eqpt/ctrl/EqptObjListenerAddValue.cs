/*
 * Shows a unit's four equipment-adjusted stats (max HP, attack, defense and speed), each as a
 * total label with an optional signed bonus label beside it. Two Messenger events carry a
 * DataUnitBase payload, and both run the same computation in UnitDataAdd. UnitDataAdd builds a
 * total and a bonus for each stat and passes them to SetUnitData. SetUnitData writes the labels
 * and switches between a centred layout, used when the bonus is zero, and a side-by-side layout.
 */
using UnityEngine;
using System.Collections.Generic;
using static VELNELIX;
using SmartLocalization;

public class EqptObjListenerAddValue : MessageBehaviour
{
	/// <summary>
	/// Both lists are indexed 0 to 3 for HP, attack, defense and speed. UnitDataAdd reads all four
	/// indices, so each list needs at least four entries.
	/// </summary>
	public List<GameObject> baseValueObj;
	public List<GameObject> addValueObj;

	/// <summary>
	/// When a bonus is shown, the total goes to formerPos and the bonus to latterPos. basePos
	/// places the total alone when the bonus is zero.
	/// </summary>
	private Vector3 formerPos=new Vector3(95.0f,-11.0f,0.0f);
	private Vector3 latterPos=new Vector3(156.0f,-11.0f,0.0f);
	private Vector3 basePos = new Vector3(150.0f, -11.0f, 0.0f);

	protected override void OnAwake()
	{
		Messenger.RegisterListener(new Listener ("EquipValueAdd.ValueInit", this.gameObject, "UnitDataInit"));
		Messenger.RegisterListener(new Listener ("EquipValueAdd.ValueAdd", this.gameObject, "UnitDataAdd"));
	}
	
	// Destroy 時に登録を解除する
	public void OnDestroy()
	{
		// Removes both registrations made in OnAwake, so no message reaches a destroyed object.
		Messenger.RemoveListener ("EquipValueAdd.ValueAdd" , this.gameObject);
		Messenger.RemoveListener ("EquipValueAdd.ValueInit", this.gameObject);
	}

	/// <summary>
	/// Each stat follows the same pattern. The total is the calculated stat minus the passive
	/// penalty. The bonus is the formula result plus the unit's own equipment bonus minus the
	/// passive penalty. Example for attack: if the formula returns 10, attack_up is 5 and
	/// attack_down is 3, the bonus shown is 10 + 5 - 3 = 12.
	/// </summary>
	private void UnitDataAdd(ObjectMessage objMsg)
	{
		if (objMsg.obj == null)
		{
			// A missing payload is only logged, and the labels keep whatever they showed before.
			Debug.Log("objMsg.obj == null");
		}
		else
		{
			DataUnitBase unitData = (DataUnitBase)objMsg.obj;
			
			#region hp計算
			int add = VELNELIX.FORMULA.calc_equip_value_add(unitData.baseHP, 
			                              unitData.equipmentsMeValue.hp_max_up, unitData.equipmentsPassiveValue.hp_max_up);
			// パッシブによるマイナス補正は無視し、装備のみの表記とする
			add = add + unitData.equipmentsMeValue.hp_max_up - unitData.equipmentsPassiveValue.max_hp_down + unitData.equipmentsPassiveValue._fixed_max_hp_up;
			// HP is the only stat that also adds _fixed_max_hp_up, and it adds it to both the
			// total and the bonus.
			this.SetUnitData(unitData.calculatedMaxHP - unitData.equipmentsPassiveValue.max_hp_down + unitData.equipmentsPassiveValue._fixed_max_hp_up
			                 , add, this.baseValueObj[0], this.addValueObj[0]);		
			#endregion hp計算
			#region patk計算
			add = VELNELIX.FORMULA.calc_equip_value_add(unitData.baseAttack, 
			                              unitData.equipmentsMeValue.attack_up, unitData.equipmentsPassiveValue.attack_up);
			// パッシブによるマイナス補正は無視し、装備のみの表記とする
			add = add + unitData.equipmentsMeValue.attack_up - unitData.equipmentsPassiveValue.attack_down;
			this.SetUnitData(unitData.calculatedAttack - unitData.equipmentsPassiveValue.attack_down
			                 , add, this.baseValueObj[1], this.addValueObj[1]);
			#endregion patk計算
			#region def計算
			add = VELNELIX.FORMULA.calc_equip_value_add(unitData.baseDefense, 
			                              unitData.equipmentsMeValue.defense_up, unitData.equipmentsPassiveValue.defense_up);
			// パッシブによるマイナス補正は無視し、装備のみの表記とする
			add = add + unitData.equipmentsMeValue.defense_up - unitData.equipmentsPassiveValue.defense_down;
			this.SetUnitData(unitData.calculatedDefense - unitData.equipmentsPassiveValue.defense_down
			                 , add, this.baseValueObj[2], this.addValueObj[2]);
			#endregion def計算
			#region speed計算
			add = VELNELIX.FORMULA.calc_equip_value_add(unitData.baseSpeed, 
			                              unitData.equipmentsMeValue.speed_up, unitData.equipmentsPassiveValue.speed_up);
			// パッシブによるマイナス補正は無視し、装備のみの表記とする
			add = add + unitData.equipmentsMeValue.speed_up - unitData.equipmentsPassiveValue.speed_down;
			this.SetUnitData(unitData.calculatedSpeed - unitData.equipmentsPassiveValue.speed_down
			                 , add, this.baseValueObj[3], this.addValueObj[3]);
			#endregion speed計算
		}
	}
	
	/// <summary>
	/// The init and add events render identically. EquipmentController sends ValueInit when a unit
	/// is opened and ValueAdd after an equip request succeeds.
	/// </summary>
	private void UnitDataInit(ObjectMessage objMsg)
	{
		UnitDataAdd(objMsg);
	}
	
	/// <summary>
	/// Nothing is written unless both objects exist. The total text is set whenever its object has
	/// a UILabel, but the layout changes only when the bonus object has one.
	/// </summary>
	private void SetUnitData(int baseValue, int addValue, GameObject baseValueObj, GameObject addValueObj)
	{
		if(baseValueObj != null && addValueObj != null)
		{
			if(baseValueObj.GetComponent<UILabel>() != null)
				baseValueObj.GetComponent<UILabel>().text = baseValue.ToString();
			
			if(addValueObj.GetComponent<UILabel>() != null)
			{
					// A zero bonus hides the bonus object without clearing its text, and the total
					// moves back to basePos.
					if(addValue == 0)
					{
						baseValueObj.transform.localPosition = basePos;
						addValueObj.SetActive(false);
					}
					else if(addValue < 0)
					{
						// A negative value already carries its minus sign, so only parentheses are
						// added: -4 becomes "(-4)" and 4 becomes "(+4)", both inside the same NGUI
						// colour tag.
						addValueObj.GetComponent<UILabel>().text = "[ffff00]"+"("+addValue.ToString()+")[-]";
						baseValueObj.transform.localPosition = formerPos;
						addValueObj.transform.localPosition = latterPos;
						addValueObj.SetActive(true);
					}
					else
					{
						addValueObj.GetComponent<UILabel>().text = "[ffff00]"+"(+"+addValue.ToString()+")[-]";
						baseValueObj.transform.localPosition = formerPos;
						addValueObj.transform.localPosition = latterPos;
						addValueObj.SetActive(true);
					}				
			}	
			
		}
	}
	
	
}
