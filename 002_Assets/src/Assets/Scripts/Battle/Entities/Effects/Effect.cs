/*
 * Applies an effect, read from JSON, to battle units. ExecuteEffects starts a coroutine on the
 * caster, so caster must be set first. After an optional delay, each valid target gets its own
 * handler. The handler checks whether the effect triggers and whether it is resisted. A landed
 * effect then becomes a buff when it has turns, or runs once otherwise. effectData lazily caches
 * the first effect_data entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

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

		// 効果を発動するユニット
		[JsonIgnore] public UnitController caster;

		// 一回の発動で演出にかかる時間
		private const float EffectDuration = 0.5f;

		[JsonIgnore] private EffectData _effectData;

		[JsonIgnore]
		public EffectData effectData
		{
			get
			{
				if (this._effectData == null)
				{
					// First() throws when effect_data is empty, and "first" follows dictionary
					// enumeration order. The key is stored as the type name that Execute compares
					// against "effect_proc".
					this._effectData = effect_data.First().Value;
					this._effectData.effectDataTypeName = effect_data.First().Key;
				}
				return this._effectData;
			}
		}

		public Effect GetCopy()
		{
			Effect copy = (Effect) MemberwiseClone();
			// Clearing the cache makes the copy resolve effectData from its own copied dictionary
			// instead of sharing the original's object.
			copy._effectData = null;
			copy.effect_data = effect_data.ToDictionary(data => data.Key, data => data.Value.GetCopy());
			return copy;
		}

		/// <summary>
		/// 対象それぞれに効果を発動する（delayEffect 秒後）。演出にかかる時間を返す
		/// </summary>
		public float ExecuteEffects(UnitController[] targets, float delayEffect, bool displayWhenMiss)
		{
			caster.StartCoroutine(Execute(targets, delayEffect, displayWhenMiss));
			// The fixed 0.5 seconds is returned at once and does not include delayEffect.
			return EffectDuration;
		}

		private IEnumerator Execute(UnitController[] targets, float delayEffect, bool displayWhenMiss)
		{
			if (delayEffect > 0f)
			{
				yield return new WaitForSeconds(delayEffect);
			}

			// 効果の発動は対象を自分で選ぶので、一回の発動につき発動者に一度だけ
			if (effectData.effectDataTypeName == "effect_proc")
			{
				targets = new[] { caster };
			}

			foreach (UnitController target in targets)
			{
				if (target == null || target.battleUnit == null)
				{
					continue;
				}

				// Each target gets a new handler, so attacker and target never carry over between
				// targets.
				EffectDataHandler handler = EffectDataHandlerFactory.Generate(this);
				handler.attacker = caster;
				handler.target = target;

				// 発動しなかった、または耐性で防がれた
				if (!handler.IsTriggeredEffect() ||
					(!string.IsNullOrEmpty(effectData.effect_group) && handler.IsResisted(effectData.effect_group)))
				{
					if (displayWhenMiss)
					{
						target.StartCoroutine(target.unitView.PunchedAction(visual_effect_code, -1, DamageType.Normal, false, 0f));
					}
					continue;
				}

				// ターンのある効果はバフとして掛ける
				if (effectData.turn > 0)
				{
					// An empty hook or "immediately" ticks the new buff once right away; other
					// hooks leave it untouched here.
					Buff buff = target.battleUnit.AddBuff(handler);
					if (string.IsNullOrEmpty(effectData.hook) || effectData.hook == "immediately")
					{
						buff.Count(false);
					}
				}
				else
				{
					// A turn of zero or less applies the effect once and adds no buff.
					handler.Run();
				}
			}
		}
	}
}
