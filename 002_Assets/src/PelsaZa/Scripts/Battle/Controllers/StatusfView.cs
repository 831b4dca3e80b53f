/*
 * Shows a unit's status effects as icons in a buff carousel and a debuff carousel. Awake builds a
 * lookup of icons by name from statusIcons. The first two characters of an effect's
 * visual_effect_code choose the carousel: "BF" for buffs, "DF" for debuffs, and anything else
 * shows nothing. Effects are stored by type and group id, so RemoveStatus can find which icon to
 * remove and DisplayStatusIcons can add them all again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pelsaza.Battle
{
	public class StatusfView : MonoBehaviour
	{
		public SpriteCarousel buffCarousel;
		public SpriteCarousel deBuffCarousel;
		public Sprite[] statusIcons;
		Dictionary<string, Sprite> statusIconCollection;
		Dictionary<Effect.EffectType, Dictionary<string, Effect>> effectCollection = new Dictionary<Effect.EffectType, Dictionary<string, Effect>> ();
		void Awake(){
			// The lookup is only built if statusIcons has entries; otherwise it stays null.
			if (statusIcons.Length > 0) {
				statusIconCollection = new Dictionary<string, Sprite>();
				foreach (Sprite st in statusIcons) {
					statusIconCollection.Add(st.name, st);
				}
			}
		}

		public void AddStatus(Effect effect){
			if (!statusIconCollection.ContainsKey (effect.status_icon_code)) {
				Debug.LogWarning("Can not add status icon, because key: \"" + effect.status_icon_code + "\" can not be found.");
				return;
			}
			string iconPrefix = string.Empty;
			if (!string.IsNullOrEmpty (effect.visual_effect_code)) {
				// visual_effect_code must have at least two characters here, or Substring throws.
				iconPrefix = effect.visual_effect_code.Substring (0,2);
			}
			AddStatusIcon (iconPrefix, effect.status_icon_code);
			if (!effectCollection.ContainsKey (effect.effectType)) {
				effectCollection[effect.effectType] = new Dictionary<string, Effect>();
			}
			// Only the first effect for each group id is stored, but the icon is added before this
			// check either way.
			if (!effectCollection[effect.effectType].ContainsKey (effect.effect_group_id)) {
				effectCollection[effect.effectType].Add(effect.effect_group_id, effect);
			}
		}
		
		public void AddStatusIcon(string prefix, string statusIconCode){
			if (prefix == "BF") {
				buffCarousel.Add(statusIconCollection[statusIconCode]);
			} else if (prefix == "DF") {
				deBuffCarousel.Add(statusIconCollection[statusIconCode]);
			}
		}
		
		public void RemoveStatus(string effectGroupId){
			// Only effects of type Skill can be removed this way.
			if (!effectCollection.ContainsKey (Effect.EffectType.Skill)
			    || !effectCollection [Effect.EffectType.Skill].ContainsKey (effectGroupId)) {
					return;
			}
			Effect targetEffect = effectCollection [Effect.EffectType.Skill][effectGroupId];
			string prefix = string.Empty;
			if (!string.IsNullOrEmpty (targetEffect.visual_effect_code)) {
				prefix = targetEffect.visual_effect_code.Substring (0,2);
			}
			if (prefix == "BF") {
				buffCarousel.Remove(statusIconCollection[targetEffect.status_icon_code]);
			} else if (prefix == "DF") {
				deBuffCarousel.Remove(statusIconCollection[targetEffect.status_icon_code]);
			}
			Debug.Log("Buff.Count RemoveStatus");
			effectCollection [Effect.EffectType.Skill].Remove(effectGroupId);
		}
		
		public void ClearStatusIcon(){
			buffCarousel.RemoveAll ();
			deBuffCarousel.RemoveAll ();
			// Only the Skill entries are reset, so effects of other types stay and
			// DisplayStatusIcons would show them again.
			effectCollection [Effect.EffectType.Skill] = new Dictionary<string, Effect>();
		}

		public void DisplayStatusIcons(){
			foreach (Dictionary<string, Effect> ef in effectCollection.Values) {
				foreach(Effect eff in ef.Values){
					string prefix = string.Empty;
					if (!string.IsNullOrEmpty (eff.visual_effect_code)) {
						prefix = eff.visual_effect_code.Substring (0,2);
					}
					// The carousel ignores names it already has, so calling this again does not
					// create duplicate icons.
					AddStatusIcon (prefix, eff.status_icon_code);
				}
			}
		}
	}
}
