/*
 * Inspector references for the party carousel: the party list, the arrow and confirm listeners,
 * and labels for the party number, name and leader skill.
 */
using UnityEngine;

namespace BattlePvpEntrance {
	public class PartyView : MonoBehaviour {
		public PartyListView partyListView;
		public UIEventListener arrowLeftEventListener;
		public UIEventListener arrowRightEventListener;
		public UILabel labelPartyIndex;
		public UILabel labelPartyName;
		public UILabel labelLeaderSkillName;
		public UILabel labelLeaderSkillDesc;
		public UIEventListener btnConfirmEventListener;
	}
}
