/*
 * Holds the skill tester's input fields and buttons, and reads the typed attacker, slot and effect
 * code for SkillTesterController.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
	public class SkillTesterView : MonoBehaviour
	{
		public UIInput attacker;
		public UIInput slot;
		public UIInput effectCode;

		public UIButton buttonTestEffect;
		public UIButton buttonTestAllEffect;
		public UIButton buttonTestSkill;
		public UIButton buttonTestAllSkills;

		public string GetAttackerValue(){
			return attacker.value;
		}

		public int GetSlotValue(){
			// int.Parse throws a FormatException if the slot field is empty or not a number.
			return int.Parse (slot.value);
		}

		public string GetEffectCodeValue(){
			return effectCode.value;
		}

	}
}
