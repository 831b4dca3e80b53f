/*
 * Finds slot transforms in the enemy or player party view, and picks random target slots from a
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetSelectionController : MonoBehaviour
{
	public Transform enemyPartyView;
	public Transform playerPartyView;
	public enum PartySide{
		Enemy,Player
	}

	Transform GetTargetPartyView(PartySide partySide){
		Transform result = null;
		switch (partySide) {
		case PartySide.Enemy:
			result = this.enemyPartyView;
			break;
		case PartySide.Player:
			result = this.playerPartyView;
			break;
		}
		return result;
	}

	public Transform GetSlot(int slot, PartySide partySide){
		Transform targetPartyView = GetTargetPartyView(partySide);
		// Looks for a child named "Slot" followed by the number. For example, slot 2 finds
		// "Slot2".
		return targetPartyView.Find ("Slot" + slot);
	}

	public static int[] GetRandomTargets(List<int> slots, int count, bool isUniqueTarget = true){
		int[] result = new int[count];
		List<int> targetSlots = new List<int>(slots);
		// Returns an empty array when there are no slots, or when unique targets are needed and
		// there are fewer slots than count.
		if (targetSlots.Count == 0 || (isUniqueTarget && targetSlots.Count < count)) {
			return new int[0];
		}
		for (int i = 0; i < count; i++) {
			// The list is shuffled before every pick. In unique mode the picked slot is removed;
			// otherwise the same slot can be picked more than once.
			targetSlots.Shuffle();
			result[i] = targetSlots[0];
			if(isUniqueTarget){
				targetSlots.Shift();
			}
		}
		return result;
	}
}
