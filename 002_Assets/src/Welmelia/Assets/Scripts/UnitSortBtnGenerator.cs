/*
 * Builds the unit sort buttons at start. For each entry in buttonList it instantiates buttonPrefab
 * under the grid, sets the button's label to the entry's text and its BtnUnitListSort field to the
 * entry's key. The grid is laid out once after all buttons exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitSortBtnGenerator : MonoBehaviour {
	public GameObject buttonPrefab;
	public UIGrid gridController;

	
	/// <summary>
	/// Keys are the sort field names given to each button and values are the label text, e.g. the
	/// key unit_level gets the label Level. The prefab must have a Label child with a UILabel and a
	/// BtnUnitListSort component.
	/// </summary>
	private Dictionary<string, string> buttonList = new Dictionary<string, string>(){
		{"attack", "Attack"}, 
		{"defense", "Defense"}, 
		{"element_type", "Elm Type"}, 
		{"unit_level", "Level"}, 
		{"speed", "Speed"}, 
		{"cost", "Cost"}, 
		{"max_hp", "HP"}, 
		{"skill_level", "Skill Lv."}, 
		{"unit_growth_type", "Growth Type"}, 
		{"rarity", "Rarity"}, 
		{"member_unit_id", "Obtaining"}, 
		{"maxRarity", "MaxRarity"}
	}; 
	
	private void Start () {
		generate();
	}
	
	private void generate(){
		Transform trans = gridController.transform;
		foreach(KeyValuePair<string,string> button in buttonList){
			GameObject btn = generateButtonContainer(trans);
			
			setButtonText(btn, button);
			setButtonData(btn, button);
		}

		gridController.Reposition();
	}

	private GameObject generateButtonContainer(Transform parentTransform){
		GameObject btnContainer = Object.Instantiate(buttonPrefab) as GameObject;
		btnContainer.transform.parent = parentTransform;
		// Scale is reset after parenting so that each button keeps unit size inside the grid.
		btnContainer.transform.localScale = Vector3.one;
		return btnContainer;
	}

	private void setButtonText(GameObject btn, KeyValuePair<string, string> buttonData){
		UILabel label = btn.transform.Find("Label").GetComponent<UILabel>();
		label.text = buttonData.Value;
	}

	private void setButtonData(GameObject btn, KeyValuePair<string, string> buttonData){
		BtnUnitListSort btnSort = btn.GetComponent<BtnUnitListSort>();
		btnSort.sortField = buttonData.Key;
	}
}
