/*
 * Fills the base class's step list for the register character scenario. It adds two dialog steps
 * from "register_character_scenario_0" and "_1", then an alpha tween that fades scenarioObject
 * from 1 to 0 over 1s. The fade is the last step, so ScenarioFinished resets alpha to 1 after it.
 * Because duration equals waitForSeconds, each dialog step moves on after 3s (1 + 2) unless a
 * message advances it first.
 */
using UnityEngine;


namespace ObmeRio.Register {
    public class CharacterScenario : RegisterScenarioBase {
        protected override void AddProcedure() {
            for(int i = 0; i < 2; i++) {
                AddScenarioProcedure(
                    Localization.instance.Get("register_character_scenario_" + i));

            }

            var tweenAlpha = new ObmeRioNGUITweenAlphaParams();
            tweenAlpha.action = "ObmeRioNGUITweenAlpha";
            tweenAlpha.targets.Add(scenarioObject);
            tweenAlpha.from = 1f;
            tweenAlpha.to = 0f;
            tweenAlpha.duration = tweenAlpha.waitForSeconds = 1f;
            scenarios.Add(tweenAlpha);
        }

        /// <summary>
        /// シナリオを作るメソッド
        /// </summary>
        /// <param name="dialog">ダイアログ</param>
        private void AddScenarioProcedure(string dialog) {
            var setScenario = new ObmeRioSetTitleScenarioContentParams();
            setScenario.action = "ObmeRioSetTitleScenarioContent";
            setScenario.dialog = dialog;
            setScenario.targets.Add(scenarioObject);
            setScenario.duration = setScenario.waitForSeconds = 1f;
            scenarios.Add(setScenario);
        }
    }
}
