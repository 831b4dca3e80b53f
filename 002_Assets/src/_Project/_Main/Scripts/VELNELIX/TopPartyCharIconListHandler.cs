/*
 * Fills the top-screen party icons from the party in the editor's target slot. Icon n, counting
 * from 1, reads the party's member_unit_n_id field through reflection and looks it up in
 * CommData.UnitList. When the unit is found, it enables the icon's collider and button, starts
 * loading its texture and passes the unit data to its BtnTopUnitHandler.
 */
using System;
using UnityEngine;

public class TopPartyCharIconListHandler : MonoBehaviour {
	public GameObject[] charIconGameObjects;
	
	void Start () {
	    DataMemberParty.Item partyData = DataMemberPartyList.GetParty(VELNELIX.GAME.PARTY.EDITOR.TargetPartySlot);
		int idx = 1;
		Type partyType = partyData.GetType();

		foreach (GameObject elem in charIconGameObjects) {

			string memUnitID = partyType.GetField("member_unit_" + idx.ToString() + "_id").GetValue(partyData).ToString();		
			if (CommData.UnitList == null || !CommData.UnitList.unitItems.ContainsKey(memUnitID)) {
				// idx advances even when an icon is skipped, so later icons stay paired with their
				// own slot numbers.
				idx++;

				Debug.LogWarning("Missing unit data from CommData.UnitList.unitItems, member_unit_id: " + memUnitID);
				continue;
			}
		    string unitID = CommData.UnitList.unitItems[memUnitID].unit_id;
		    elem.collider.enabled = true;
		    elem.GetComponent<UIButton>().enabled = true;
		    UnitTextureHandler iconTextureHandler = elem.transform.Find("Image").GetComponent<UnitTextureHandler>();
		    StartCoroutine(iconTextureHandler.setTexture(unitID));
		    
		    BtnTopUnitHandler btnUnitHandler = (BtnTopUnitHandler)elem.GetComponent(typeof(BtnTopUnitHandler));
		    btnUnitHandler.SetUnitData(CommData.UnitList.unitItems[memUnitID]);
		    idx++;
		}
	}

}
