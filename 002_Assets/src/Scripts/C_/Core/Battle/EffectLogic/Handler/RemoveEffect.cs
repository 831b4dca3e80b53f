/*
 * Asks the target's BattleUnit to remove effect values for this effect's effect_group. It then
 * plays the effect's visual effect on the target's unit view.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    public class RemoveEffect : EffectDataHandler
    {
        public RemoveEffect()
        {
        }

        public override void Run()
        {
            this.target.battleUnit.RemoveEffectValue(effect.effectData.effect_group);
            // show removing effect animation
            this.target.partyController.actionGenerator.GenerateEffect(
                this.target.unitView.gameObject,
                effect.visual_effect_code,
                "effect_on_player",
                string.Empty);
        }
    }
}
