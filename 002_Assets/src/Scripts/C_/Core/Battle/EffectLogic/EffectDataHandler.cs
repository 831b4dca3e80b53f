/*
 * Base class for effect handlers, which the factory creates by name. It holds the effect and the
 * attacker and target units, and each subclass acts on them in Run. The factory sets only effect,
 * so callers must set attacker and target before Run or the helpers. The helpers roll percentage
 * chances for triggering and resisting and report which side the target is on.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    //目的: 物件工廠這邊，額外定義各個EffectData Handler所需要的繼承資訊
    public abstract class EffectDataHandler : IEffectDataHandler
    {
        public Effect effect;
        public UnitController attacker;
        public UnitController target;

        public abstract void Run();

        protected EffectDataHandler() { }

        //自訂的函數區域(共用的函數)
        public bool IsTriggeredEffect()
        {
            /**
             * TIPS:
             * (Random.Range(1, 100) + trigger_ratio < 100) 這個邏輯需要注意x
             * 範例： 假設 trigger_ratio == 70
             * 有70%的機率 會讓隨機亂數挑到1-70,但 1-70所在的100%中的前30%
             * 所以這個做法是錯的。
             */
            int randomInt = Random.Range(1, 101);
            Debug.Log("Effect Code: " + this.effect.effect_code);
            Debug.Log("Effect trigger ratio: " + this.effect.effectData.trigger_ratio);
            Debug.Log("Random trigger: " + randomInt);
            // Random.Range with int arguments excludes the upper bound, so the roll is 1 to 100. A
            // trigger_ratio of 70 passes on rolls 1 to 70, which is a 70% chance. A ratio of 100
            // or more always passes, and 0 or less never does.
            if (randomInt <= this.effect.effectData.trigger_ratio)
            {
                return true;
            }
            return false;
        }

        public bool IsResisted(string groupEffectCode)
        {
            int resistanceValue = target.battleUnit.GetResistanceValue(groupEffectCode);
            int randomInt = Random.Range(1, 101);

            bool result = false;
            // The roll is 1 to 100 against the target's resistance for this group. A resistance of
            // 30 resists 30% of the time, 100 or more always resists, and 0 never does.
            if (randomInt <= resistanceValue)
            {
                result = true;
            }
            return result;
        }

        public string GetEffectTargetSide()
        {
            // Any target that is not a PlayerUnitController, including a null target, is reported
            // as "enemy".
            if (this.target is PlayerUnitController)
            {
                return "player";
            }
            return "enemy";
        }
    }
}
