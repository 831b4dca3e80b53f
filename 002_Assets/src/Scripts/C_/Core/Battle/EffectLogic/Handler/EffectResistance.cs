/*
 * Handler type the factory builds for this effect name. Its Run performs no action.
 */
namespace Pelsaza.Battle
{
    public class EffectResistance : EffectDataHandler
    {
        public EffectResistance()
        {
        }

        public override void Run()
        {
        }
    }
}
