/*
 * Creates the handler for an effect from effectDataTypeName. It turns the snake_case name into a
 * PascalCase class name in Pelsaza.Battle, builds it with the parameterless constructor, and
 * assigns only the effect.
 */
using System.Linq;

namespace Pelsaza.Battle
{
    public class EffectDataHandlerFactory
    {
        public EffectDataHandlerFactory()
        {
        }

        public static EffectDataHandler Generate(Effect effect)
        {
            string originClassName = effect.effectData.effectDataTypeName;
            string[] classNames = originClassName.Split('_');
            string className = string.Empty;
            foreach (string name in classNames)
            {
                // Each segment is capitalized and joined, so "impede_action" becomes
                // "ImpedeAction". An empty segment, as with a doubled underscore, makes First()
                // throw.
                className += name.First().ToString().ToUpper() + name.Substring(1);
            }

            // If no type has that name, GetType returns null and CreateInstance throws. A type
            // that does not derive from EffectDataHandler gives null from the cast, so the
            // assignment below throws.
            var handler = System.Activator.CreateInstance(
                System.Type.GetType("Pelsaza.Battle." + className)
            ) as EffectDataHandler;

            handler.effect = effect;
            return handler;
        }
    }
}
