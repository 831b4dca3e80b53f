/*
 * Applies an effect's amount straight to one field of the target's battle unit. Run looks up
 * from_field and to_field as members of BattleUnit by reflection and rejects names outside a fixed
 * list. It then reads a base value, converts it with EffectValueHandler and negates it for the "-"
 * operator. hp changes go through damage, which weighs element and defense, or through healing;
 * is_dead is written by reflection; any other field is recorded through AddEffectValue. The
 * inherited effect, attacker and target must be set before Run.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class DirectValue : EffectDataHandler
	{
		/// <summary>
		/// Both members are looked up again on every Run; null means the name was empty or is not a
		/// BattleUnit member.
		/// </summary>
		private MemberInfo fromField;
		private MemberInfo toField;
		/// <summary>
		/// Signed amount from Run, which is negative when the operator is "-".
		/// </summary>
		private int value;

		/// <summary>
		/// Only the keys are checked; the bool values are never read.
		/// </summary>
		private Dictionary<string, bool> allowedFields = new Dictionary<string, bool>
		{
			{"attack", true},
			{"defense", true},
			{"speed", true},
			{"hp", true},
			{"max_hp", true},
			{"critical", true},
			{"resistances", true},
			{"attack_damage", true},
			{"move_speed", true},
			{"attack_speed", true},
			{"defense_speed", true},
			{"is_dead", true}
		};

		/// <summary>
		/// Keyed by scope range, then element type. A match replaces the effect's own visual code
		/// on damage, and element types not listed keep it.
		/// </summary>
		private Dictionary<string, Dictionary<int, string>> elementVisualEffectCode =
			new Dictionary<string, Dictionary<int, string>>
			{
				{
					"enemy_single", new Dictionary<int, string>
					{
						{1, "ES_DF"},
						{2, "ES_DA"},
						{3, "ES_DW"},
						{4, "ES_DE"},
						{6, "ES_DD"}
					}
				},
				{
					"enemy_party", new Dictionary<int, string>
					{
						{1, "EP_DF"},
						{2, "EP_DA"},
						{3, "EP_DW"},
						{4, "EP_DE"},
						{6, "EP_DD"}
					}
				}
			};

		public override void Run()
		{
			EffectData data = effect.effectData;
			fromField = GetField(data.from_field);
			toField = GetField(data.to_field);
			// FieldSettingsCheck reads toField, so it must come after both lookups.
			if (!FieldSettingsCheck())
			{
				return;
			}

			// 効果量の基準値。from_field が無ければ対象自身の to_field を基準にする
			MemberInfo baseField = fromField;
			// Any from value other than "target" reads the attacker's unit.
			BattleUnit baseUnit = data.from == "target" ? target.battleUnit : attacker.battleUnit;
			if (baseField == null)
			{
				baseField = toField;
				baseUnit = target.battleUnit;
			}
			object fromValue = ClassMemberUtil.GetMemberValue(baseUnit, baseField);
			// The result is parsed from its string form, so a value printed with a decimal point
			// makes int.Parse throw.
			value = int.Parse(EffectValueHandler.GetValueByUnit(fromValue, data.value, data.value_unit).ToString());
			if (data.value_operator == "-")
			{
				value = -value;
			}

			switch (data.to_field)
			{
				case "hp":
					// Example: an amount of 30 with operator "-" becomes -30 and calls Damage(30);
					// zero goes to healing.
					if (value < 0)
					{
						Damage(-value);
					}
					else
					{
						target.ProxyHealed(attacker, value, effect.visual_effect_code);
					}
					break;
				case "is_dead":
					// The int is written as is, with no visual effect played.
					ClassMemberUtil.SetMemberValue(target.battleUnit, toField, value);
					break;
				default:
					target.battleUnit.AddEffectValue(effect, value);
					if (!string.IsNullOrEmpty(effect.visual_effect_code))
					{
						target.unitView.StatusEffectedAction(effect.visual_effect_code);
					}
					break;
			}
		}

		// 属性の相性と防御力を加味したダメージを与える
		private void Damage(int damage)
		{
			EffectData data = effect.effectData;
			// An element_type of "999" takes the attacker's own element; any other value must
			// parse as an int.
			int elementType = data.element_type == "999" ? attacker.battleUnit.elementType : int.Parse(data.element_type);
			DamageType damageType;
			// Returns the final damage and reports its type; ignore_defense counts only when it is
			// exactly "1".
			damage = VELNELIX.FORMULA.calc_damage(damage, 0, elementType, target.battleUnit.elementType, target.battleUnit.defense, data.ignore_defense == "1", out damageType);

			string visualEffectCode = effect.visual_effect_code;
			// Only the first scope entry's range picks the visual code.
			string range = data.scope[0].range;
			if (elementVisualEffectCode.ContainsKey(range) && elementVisualEffectCode[range].ContainsKey(elementType))
			{
				visualEffectCode = elementVisualEffectCode[range][elementType];
			}
			target.StartCoroutine(target.Punched(attacker, damage, damageType, visualEffectCode));
		}

		private MemberInfo GetField(string fieldName)
		{
			// A null result for from_field makes Run fall back to toField on the target.
			if (string.IsNullOrEmpty(fieldName))
			{
				return null;
			}
			// Takes the first BattleUnit member with this name, whether field or property.
			MemberInfo[] memberInfos = typeof(BattleUnit).GetMember(fieldName);
			return memberInfos.Length > 0 ? memberInfos[0] : null;
		}

		private bool FieldSettingsCheck()
		{
			// An empty to_field passes this check but then fails the toField null test.
			if (!string.IsNullOrEmpty(effect.effectData.from_field) &&
			    !allowedFields.ContainsKey(effect.effectData.from_field))
			{
				Debug.LogError(effect.effectData.from_field + " is not allowed to use as a from_field for DirectValue.");
				return false;
			}
			if (!string.IsNullOrEmpty(effect.effectData.to_field) &&
			    !allowedFields.ContainsKey(effect.effectData.to_field))
			{
				Debug.LogError(effect.effectData.to_field + " is not allowed to use as a to_field for DirectValue.");
				return false;
			}
			if (toField == null)
			{
				Debug.LogError("Could not find to_field \"" + effect.effectData.to_field + "\"");
				return false;
			}
			return true;
		}
	}
}
