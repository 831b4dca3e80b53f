/*
 * Summon variant of the unit detail: binds author, title, leader skill and skill-turn labels, and
 * on selection fills the skill text and the unit's skill_turnover_rate.
 */
using UnityEngine;

public class SummonProcess : CProcess, IProcess{
	
	public override void InitReference(Transform root){
		base.InitReference(root);
		
		authorTxt		= root.Find("Attribute/Text Attribute/Right Status/Author").GetComponent<UILabel>();
		titleTxt		= root.Find("Attribute/Text Attribute/Right Status/Title Name").GetComponent<UILabel>();
		
		leaderSkillName = root.Find("Paramters/Leader Skill/Label Leader Skill").GetComponent<UILabel>();
		leaderSkillContent = root.Find ("Paramters/Leader Skill/Label Leader Skill Desription").GetComponent<UILabel>();
		
		lbSkillTurn		= root.Find("Paramters/Skill/Label Skill Turn").GetComponent<UILabel>();
	}
	
	public string MessageString { get {return "UnitList.Summon"; } }
	
	public override void UnitSelect(DataUnitBase selectUnit){
		// The base selection runs first, then the skill labels bound in InitReference are filled.
		base.UnitSelect(selectUnit);

		SetSkillLabel(selectUnit);
		lbSkillTurn.text = selectUnit.skill_turnover_rate.ToString();
	}
}
