using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Pelsaza.Battle
{
	public class Effect
	{
		public enum EffectType
		{
			Skill = 0,
			LeaderSkill = 1,
			Equipment = 2
		}

		public string effect_group_id;
		public string effect_code;
		public string status_icon_code;
		public string visual_effect_code;
		public Dictionary<string, EffectData> effect_data;

		public EffectType effectType;

		[JsonIgnore] private EffectData _effectData;

		[JsonIgnore]
		public EffectData effectData
		{
			get
			{
				if (this._effectData == null)
				{
					this._effectData = effect_data.First().Value;
					this._effectData.effectDataTypeName = effect_data.First().Key;
				}
				return this._effectData;
			}
		}

		public Effect GetCopy()
		{
			return (Effect) MemberwiseClone();
		}
	}
}
