/*
 * Blocks the target's listed actions. For each supported name (attack, skill, move, drag), the
 * code adds a fixed +1 to the target's impede_<action> field, using a copy of the effect.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    public class ImpedeAction : EffectDataHandler
    {
        public ImpedeAction()
        {
        }

        public override void Run()
        {
            // An effect with no action list is logged and skipped.
            if (effect.effectData.action == null || effect.effectData.action.Length == 0)
            {
                Debug.Log("effect code: " + effect.effect_code + ", action is null.");
                return;
            }

            // One copy serves every action. Its to_field, operator and unit are overwritten before
            // each AddEffectValue call.
            Effect copyEffect = effect.GetCopy();

            foreach (string act in effect.effectData.action)
            {
                if (act != "attack"
                    && act != "skill"
                    && act != "move"
                    && act != "drag")
                {
                    Debug.Log("Unsupported action: " + act);
                    continue;
                }

                // For example, "move" becomes the field "impede_move". Unsupported names are
                // logged and never reach this line.
                string to_field = "impede_" + act;

                // Overwrite to_field and value for new effect.
                copyEffect.effectData.to_field = to_field;

                copyEffect.effectData.value_operator = "+";
                copyEffect.effectData.value_unit = "fixed";

                // Add an effect to target unit.
                target.battleUnit.AddEffectValue(copyEffect, 1);
            }
        }
    }
}
