/*
 * Loads the unit icon for one evolution material slot. While enabled, it listens for
 * "Evolution.UpdateSingleMaterial" on its own object. When a unit ID arrives that is not yet in
 * CommData.CachedUnits, it first waits for the ShowUnit request on the same object. Only then does
 * it run the inherited setUnitIcon.
 */
using UnityEngine;
using System.Collections;

public class SingleMaterialUpdater : UnitIconHandler {
	protected override void OnEnable() {
		if (MessageManager.Instance != null) {
			MessageManager.Instance.RegisterListener(new Listener("Evolution.UpdateSingleMaterial", gameObject, "OnUpdateSingleMaterial"));
		}
	}

	protected override void OnDisable() {
		if (MessageManager.Instance != null) {
			MessageManager.Instance.RemoveListener("Evolution.UpdateSingleMaterial", gameObject);
		}
	}

	void OnUpdateSingleMaterial(Message msg) {
		StartCoroutine(UpdateSingleMaterial(msg));
	}

	IEnumerator UpdateSingleMaterial(Message msg) {
		string unitID = msg.MessageValue;

		if (!string.IsNullOrEmpty(unitID)) {
			if (!CommData.CachedUnits.ContainsKey(unitID)) {
				ShowUnit showUnit = gameObject.GetComponent<ShowUnit>();
			
				if (showUnit != null) {
					yield return StartCoroutine(showUnit.request(new object[]{unitID}));
				}
			}
			
			// Checked again because the request may not have added the unit; if it is still
			// missing, the icon is left unchanged.
			if (CommData.CachedUnits.ContainsKey(unitID)) {
				yield return StartCoroutine(setUnitIcon(unitID, "0"));
			}
		}
	}
}
