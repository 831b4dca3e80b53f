using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class DirectValue : EffectDataHandler
	{
		private MemberInfo fromField;
		private MemberInfo toField;
		private int value;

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

		private bool FieldSettingsCheck()
		{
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
