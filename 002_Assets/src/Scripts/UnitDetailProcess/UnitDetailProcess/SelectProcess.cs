/*
 * Unit detail for the selection list: binds author, title, leader skill and protect-button
 * widgets. On each selection it shows the skill text and the protect button in its protected or
 * unprotected look.
 */
using UnityEngine;

public class SelectProcess : CProcess, IProcess {
	protected GameObject protectButtonGO;
	protected UILabel protectButtonLabel;
	protected UISprite protectButtonSprite;
	protected UISprite protectLockSprite;
	
	/// <summary>
	/// Each Find path must exist under root; a missing child makes GetComponent or gameObject throw
	/// NullReferenceException.
	/// </summary>
	public override void InitReference(Transform root){
		base.InitReference(root);
		
		authorTxt		= root.Find("Attribute/Text Attribute/Right Status/Author").GetComponent<UILabel>();
		titleTxt		= root.Find("Attribute/Text Attribute/Right Status/Title Name").GetComponent<UILabel>();
		
		leaderSkillName = root.Find("Paramters/Leader Skill/Label Leader Skill").GetComponent<UILabel>();
		leaderSkillContent = root.Find ("Paramters/Leader Skill/Label Leader Skill Desription").GetComponent<UILabel>();
		
		protectButtonGO = root.Find("Top Area/Button Set Protected").gameObject;
		protectButtonLabel = root.Find("Top Area/Button Set Protected/Label").GetComponent<UILabel>();
		protectButtonSprite = root.Find("Top Area/Button Set Protected/Background").GetComponent<UISprite>();
		protectLockSprite = root.Find("Top Area/Button Set Protected/Sprite Lock").GetComponent<UISprite>();
	}
	public string MessageString { get {return "UnitList.Selected"; } }
	
	/// <summary>
	/// Write-only; UnitDetailHandler's HideProtect uses it to hide the button.
	/// </summary>
	public override bool ProtectButtonState{
		set{ protectButtonGO.SetActive(value); }
	}
	public override void UnitSelect(DataUnitBase selectUnit){
		base.UnitSelect(selectUnit);
		// Showing the button on every selection undoes any earlier hide made through
		// ProtectButtonState.
		protectButtonGO.SetActive(true);
		
		SetSkillLabel(selectUnit);
		// Only the exact text 1 counts as protected; any other value gets the protect label and
		// the orange button.
		if( selectUnit.on_protect == "1" ){
			protectButtonLabel.text = Localization.instance.Get("sc_common_lbl_protected");
			protectButtonSprite.spriteName = "btn_pink";
			protectLockSprite.spriteName = "unit_protected";
		}else{
			protectButtonLabel.text = Localization.instance.Get("sc_common_lbl_protect");
			protectButtonSprite.spriteName = "btn_orange";
			protectLockSprite.spriteName = "unit_protect";
		}
	}
}
