/*
 * Base for register flow steps that play a list of scenario steps, one after another, on
 * scenarioObject through an ObmeRioDispatcher. A subclass fills scenarios in AddProcedure.
 * ExtendAction marks the step active, listens for "QuestStory.PlayScenario" and plays the first
 * step. Each playScenario call dispatches the next step and starts a timer for the one after it. A
 * step therefore advances on the timer or on the message, whichever comes first. After the last
 * step, a timer calls ScenarioFinished, which stops listening, hides the object and calls
 * Finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ObmeRio.Register {
    public abstract class RegisterScenarioBase : ObmeRioFlow {
        /// <summary>
        /// ObmeRio処理させるオブジェクト
        /// </summary>
        public GameObject scenarioObject;
        /// <summary>
        /// ObmeRiodispatcher。未設定時は自決
        /// </summary>
        protected ObmeRioDispatcher actionDispatcher;
        /// <summary>
        /// シナリオ手順を作成するメソッド
        /// </summary>
        protected abstract void AddProcedure();
        /// <summary>
        /// シナリオ進行管理用List
        /// </summary>
        protected List<ObmeRioParams> scenarios =
            new List<ObmeRioParams>();
        /// <summary>
        /// コントロールが有効かどうか
        /// </summary>
        private bool isActive;

        /// <summary>
        /// 現在のシナリオ進行値
        /// </summary>
        protected int currentStep { get; set; }

        /// <summary>
        /// Uses a dispatcher already on this GameObject, or adds one, so playScenario always has a
        /// dispatcher. The scenario object stays hidden until the first step plays.
        /// </summary>
        private void Awake() {
            if(actionDispatcher == null) {
                actionDispatcher = gameObject.GetComponent<ObmeRioDispatcher>();
            }
            if(actionDispatcher == null) {
                actionDispatcher = gameObject.AddComponent<ObmeRioDispatcher>();
            }
            scenarioObject.SetActive(false);
        }

        protected override IEnumerator ExtendAction() {
            isActive = true;

            MessageManager.Instance.RegisterListener(
                new Listener(
                    "QuestStory.PlayScenario",
                    gameObject,
                    "playScenario"));

            AddProcedure();
            //最初のシナリオ開始
            playScenario(null);

            yield break;
        }

        /// <summary>
        /// 次のシナリオへの遷移
        /// </summary>
        IEnumerator waitForNextScenario(float delay) {
            yield return new WaitForSeconds(delay);
            playScenario(null);
        }

        /// <summary>
        /// 次のシーンへの遷移
        /// </summary>
        IEnumerator waitForNextScene(float delay) {
            yield return new WaitForSeconds(delay);
            ScenarioFinished();
        }

        /// <summary>
        /// シナリオを進行させるメソッド
        /// </summary>
        protected void playScenario(Message m) {
            // Calls that arrive before ExtendAction or after ScenarioFinished are ignored, so a
            // stray message cannot replay a step.
            if(!isActive) {
                return;
            }
            // Once every step has been dispatched, further calls do nothing. The timer already
            // started for the last step still ends the scenario.
            if(currentStep >= scenarios.Count) {

                return;
            }
            scenarioObject.SetActive(true);
            //現在のシナリオを実行する
            var currentScenario = scenarios[currentStep++];
            actionDispatcher.AddObmeRio(currentScenario);

            //前のシナリオが動いていたら停止する
            StopAllCoroutines();

            //そのほかのシナリオ終了までの遷移待ち
            //最後のシーンは遷移した後に、スワイプをできるようにしたいため、
            //シーン遷移を、あえてdelayさせている
            var delay = (currentStep < scenarios.Count)
                ? currentScenario.waitForSeconds + 2f
                : currentScenario.waitForSeconds;
            // Stopping all coroutines before the new timer cancels the earlier step's timer, so an
            // advance by message is not followed by a second advance by timer. For example, with
            // three steps that each wait 1s, steps 1 and 2 wait 3s (1 + 2) before the next step.
            // Step 3 waits 1s and then calls ScenarioFinished.
            if(currentStep >= scenarios.Count) {
                StartCoroutine(waitForNextScene(delay));
            } else {
                StartCoroutine(waitForNextScenario(delay));
            }
        }

        /// <summary>
        /// シナリオを終了させるためのメソッド
        /// </summary>
        protected virtual void ScenarioFinished() {
            MessageManager.Instance.RemoveListener(
                "QuestStory.PlayScenario", gameObject);
            // Alpha is set back to 1 before hiding because a step may have faded the panel, as
            // CharacterScenario's last step fades it to 0. Without this, the next activation would
            // show a transparent panel.
            scenarioObject.GetComponent<UIPanel>().alpha = 1;
            scenarioObject.SetActive(false);
            isActive = false;
            Finished();
        }
    }
}
