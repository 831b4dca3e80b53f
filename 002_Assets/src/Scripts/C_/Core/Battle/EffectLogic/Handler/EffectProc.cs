/*
 * Runs a second effect whose code is stored in this effect's value. It takes a copy from
 * CommData.EffectList and gives it this effect's scope and trigger ratio. It then resolves targets
 * from the first scope entry, seen from the attacker, and hands the copy to
 * attacker.ProxyRunEffect.
 */
namespace Pelsaza.Battle
{
    public class EffectProc : EffectDataHandler
    {
        public EffectProc()
        {
        }

        public override void Run()
        {
            string effectCode = effect.effectData.value;

            // An unknown effect code ends the handler without doing anything.
            if (CommData.EffectList.ContainsKey(effect.effectData.value) == false)
            {
                return;
            }

            Effect copyEffect = CommData.EffectList[effectCode].GetCopy();

            // Copy data for temporary effect.
            copyEffect.effectData.scope = effect.effectData.scope;
            copyEffect.effectData.trigger_ratio = effect.effectData.trigger_ratio;

            // The attacker must be set and the scope must have at least one entry. Only the first
            // scope entry picks the targets.
            UnitController[] targets = copyEffect.effectData.scope[0].GetTargets(
                attacker, 
                attacker.partyController, 
                attacker.partyController.targetPartyController);

            attacker.ProxyRunEffect(copyEffect, targets, false, 0.5f);
        }
    }
}
