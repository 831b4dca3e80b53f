/*
 * Keeps one member unit icon in the party editor in step with the edited party. Clicks on a
 * selectable icon are broadcast with this GameObject. Party change messages recompute
 * selectability and the party mark, and OnFilterDidChange shows or hides the icon by element.
 */
using UnityEngine;

[RequireComponent(typeof(UnitIconController))]
public class MemberUnitIconHandler : MessageBehaviour {
	Member member;

	protected override void OnAwake() {
		member	= new Member();
	}

    void OnEnable() {
        Messenger.RegisterListener(new Listener("Party.Editor.TargetMemberUnitDidChange", gameObject, "OnPartyMemberUnitUpdate"));
    }

	void OnClick() {
		if (gameObject.GetComponent<UnitIconController>().selectable) {
			Messenger.SendToListeners(new ObjectMessage("Party.Editor.OnClickMemberUnitIcon", gameObject), null);
		}
	}

	void OnPartyMemberUnitUpdate(ObjectMessage m) {
		Party party	= m.obj as Party;
		// This is the remaining cost budget; e.g. maxCost 50 with totalCost 42 leaves 8, so an
		// icon costing 10 becomes unselectable.
		int costAmount	= member.maxCost - party.totalCost;

		UnitIconController ctrl = gameObject.GetComponent<UnitIconController>();
		// Set true when any rule below made the icon unselectable; only if none did is the icon
		// made selectable again and its party mark hidden.
		bool selectable = false;
		foreach (MemberUnit unit in party.memberList) {
			if ( unit != null) {
				if (unit.unitId == ctrl.memberUnit.unitId) {
					ctrl.selectable = false;
					selectable		= true;
				}
				if (unit.id == ctrl.memberUnit.id) {
					ctrl.selectable 			= false;
					ctrl.isViewablePartyMark 	= true;
					selectable					= true;
				}
			}
			// The cost check sits inside the loop, so it runs once per list entry and not at all
			// for an empty memberList.
			if (ctrl.memberUnit.cost > costAmount) {
				ctrl.selectable 			= false;
				selectable				= true;
			}
		}
		if ( ! selectable) {
			ctrl.selectable 			= true;
			ctrl.isViewablePartyMark 	= false;
		}
	}

	public void OnFilterDidChange(string filterCondition) {
		UnitIconController ctrl = gameObject.GetComponent<UnitIconController>();
		// same_skill leaves visibility unchanged; unknown strings fall back to None and show only
		// units whose element equals None.
		if (filterCondition != "same_skill") {
			Constants.ElementType element	= Constants.ElementType.None;
			switch (filterCondition) {
			case "none":
				element  = Constants.ElementType.None;
				break;
			case "flame":
				element  = Constants.ElementType.Flame;
				break;
			case "water":
				element  = Constants.ElementType.Water;
				break;
			case "wind":
				element  = Constants.ElementType.Wind;
				break;
			case "earth":
				element  = Constants.ElementType.Earth;
				break;
			case "rainbow":
				element  = Constants.ElementType.Rainbow;
				break;
			}
			if (filterCondition == "none" || ctrl.memberUnit.elementType == (int)element) {
				NGUITools.SetActive(ctrl.gameObject, true);
			}
			else {
				NGUITools.SetActive(ctrl.gameObject, false);
			}
		}
	}
}
