/*
 * Fills a row of required-material slots for evolution when "Evolution.UpdateRequiredUnits"
 * arrives with a list of unit IDs. Each child of the root, named "0" to "n-1", is one slot. Slots
 * that have an ID are tinted by whether CommData.UnitList.unitIdCounts shows at least one owned
 * copy, get an own-count label, and receive the ID through "Evolution.UpdateSingleMaterial" so
 * their own component can load the icon. Slots beyond the list are reset to an enlarged empty
 * icon. Last, a broadcast says whether every listed material is owned.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolutionRequiredUnitHandler : MessageBehaviour {
	/// <summary>
	/// Each path is appended to a slot's index, so slot 2's icon is found at "2/Icon".
	/// </summary>
	private const string ICON_PATH = "/Icon";
	private const string BACKGROUND_PATH = "/Sprite Background";
	private const string ELEMENT_TYPE_PATH = "/Sprite Element Type";
	private const string REQUIRED_NUMBER_PATH = "/Required Number";
	private const string NUMBER_PATH = "/Required Number/Label Number";

	public Sprite emptyIconSprite;

	/// <summary>
	/// The parent of the slot children; OnAwake falls back to this object's own transform when none
	/// is assigned.
	/// </summary>
	public Transform rootReuqiredUnity;

	public UIAtlas unitAtlas;
	public UIAtlas unitIconsAtlas;

	/// <summary>
	/// Read once in OnAwake, so slots added later are never visited.
	/// </summary>
	private int requiredUnitCount;

	/// <summary>
	/// Also used for empty slots, so they are never dimmed.
	/// </summary>
	private Color32 COLOR_HAS_UNIT = Color.white;
	private Color32 COLOR_HAS_NO_UNIT = Color.gray;

	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener("Evolution.UpdateRequiredUnits", gameObject, "OnUpdateRequiredUnits"));

		if (rootReuqiredUnity == null) {
			rootReuqiredUnity = transform;
		}

		requiredUnitCount = rootReuqiredUnity.childCount;
	}

	void OnUpdateRequiredUnits(ObjectMessage objMsg) {
		// A null value or a value of any other type is ignored, and no "UpdateIsEnoughMaterial"
		// broadcast is sent.
		List<string> materialList = objMsg.obj as List<string>;

		if (materialList != null) {
			bool isEnoughMaterail = true;

			for (int i = 0;i < requiredUnitCount;i++) {
				string idx = i.ToString();

				// Every index below requiredUnitCount must exist with Icon, Sprite Background and
				// Sprite Element Type children, because the Find results are used without null
				// checks.
				GameObject requiredUnit = rootReuqiredUnity.Find(idx).gameObject;

				SpriteRenderer spriteIcon = rootReuqiredUnity.Find(idx + ICON_PATH).GetComponent<SpriteRenderer>();
				SpriteRenderer spriteBackground = rootReuqiredUnity.Find(idx + BACKGROUND_PATH).GetComponent<SpriteRenderer>();
				SpriteRenderer spriteEleType = rootReuqiredUnity.Find(idx + ELEMENT_TYPE_PATH).GetComponent<SpriteRenderer>();

				Transform requiredNumberLabel = rootReuqiredUnity.Find(idx + REQUIRED_NUMBER_PATH);

				// With 5 slots and 3 IDs, slots 0 to 2 are filled and slots 3 and 4 are emptied.
				if (i < materialList.Count) {
					string unitID = materialList[i];

					int ownCnt = 0;
					Color color = COLOR_HAS_NO_UNIT;

					// A missing key and a count of 0 are treated the same: gray tint, own count 0,
					// and the whole set marked as not enough.
					if (CommData.UnitList.unitIdCounts.ContainsKey(unitID) && CommData.UnitList.unitIdCounts[unitID] > 0) {
						ownCnt = CommData.UnitList.unitIdCounts[unitID];
						color = COLOR_HAS_UNIT;
					}
					else {
						isEnoughMaterail = false;
					}

					// Sent only to this slot's object, which loads the unit's icon itself.
					Messenger.SendToListeners(new Message("Evolution.UpdateSingleMaterial", unitID), requiredUnit);

					// Undoes the 3.2 scale that the empty branch may have applied on an earlier
					// update.
					spriteIcon.transform.localScale = new Vector3(1f, 1f, 1f);

					UILabel labelNumber = rootReuqiredUnity.Find(idx + NUMBER_PATH).GetComponent<UILabel>();
					// The localized template receives the owned count as its first format
					// argument.
					labelNumber.text = string.Format(Localization.instance.Get("evolution_material_own"), ownCnt.ToString());

					EnableRequiredNumberLabel(requiredNumberLabel, true);

					spriteIcon.color = color;
					spriteBackground.color = color;
					spriteEleType.color = color;
				}
				else {
					spriteIcon.sprite = emptyIconSprite;
					spriteIcon.transform.localScale = new Vector3(3.2f, 3.2f, 3.2f);
					spriteIcon.color = COLOR_HAS_UNIT;

					spriteBackground.sprite = null;
					spriteBackground.color = COLOR_HAS_UNIT;

					spriteEleType.sprite = null;
					spriteEleType.color = COLOR_HAS_UNIT;

					Messenger.SendToListeners(new Message("Evolution.SetRequiredUnitIconEmpty", string.Empty), requiredUnit);

					EnableRequiredNumberLabel(requiredNumberLabel, false);
				}
			}

			// bool.ToString gives "True" or "False". An empty list leaves every slot empty, so the
			// flag stays true and "True" is sent.
			Messenger.SendToListeners(new Message("Evolution.UpdateIsEnoughMaterial", isEnoughMaterail.ToString()), null);
		}
	}

	/// <summary>
	/// Turns every UILabel under the required-number node on or off; a slot without that node is
	/// skipped.
	/// </summary>
	private void EnableRequiredNumberLabel(Transform root, bool enable) {
		if (root != null) {
			UILabel[] children = root.GetComponentsInChildren<UILabel>();

			if (children != null) {
				foreach (UILabel child in children) {
					child.enabled = enable;
				}
			}
		}
	}
}
