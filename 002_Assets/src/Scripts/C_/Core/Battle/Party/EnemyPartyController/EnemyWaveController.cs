/*
 * Tracks wave progress against the total, which SetEnemyWaveData sets from the number of pattern
 * lists. NextWave moves to the next wave and shows its banner unless the battle has gone past the
 * last wave. PreDownloadNextWaveBunld asks for the next wave's enemy bundles ahead of time.
 * DisplayBossWarning shows the warning, fades its text and hides it.
 */
using System.Linq;

using System.Collections.Generic;
using System.Collections;

using UnityEngine;

namespace Pelsaza.Battle
{
    public class EnemyWaveController : MonoBehaviour
    {
        /// <summary>
        /// The wave number starts at 1, and currentWaveIndex subtracts 1 to index enemyPatterns.
        /// </summary>
        private int _currentWave = 1;
        public int currentWave
        {
            get { return _currentWave; }
        }

        private int _totalWave = 0;
        public int totalWave
        {
            get
            {
                // 0 means no wave data was set, or the list was empty. Each read logs the warning
                // again.
                if (_totalWave == 0)
                {
                    Debug.LogWarning("totalWave is equal 0, check it if you did not set it up.");
                }
                return this._totalWave;
            }
        }

        public int currentWaveIndex
        {
            get { return currentWave - 1; }
        }

        public bool isLastWave
        {
            // Reads the backing fields directly, so it never logs the totalWave warning.
            get { return this._currentWave == this._totalWave; }
        }

        List<List<EnemyPatterns>> enemyPatterns;

        public EnemyWaveView enemyWaveView;

        public GameObject bossWarning;

        public GameObject topWarning;

        public GameObject bottomWarning;

        private TweenAlpha[] bossWarningTweenAlphas;

        private Dictionary<int, string> tutorialWaves;

        private void Start()
        {
            // Labels exist only for waves 1 to 4. SetWaveInfo during the tutorial throws for any
            // other wave, or when it runs before Start has filled the dictionary.
            tutorialWaves = new Dictionary<int, string>()
            {
            { 1, Localization.instance.Get("tutorial_step_1") },
            { 2, Localization.instance.Get("tutorial_step_2") },
            { 3, Localization.instance.Get("tutorial_step_3") },
            { 4, Localization.instance.Get("tutorial_step_4") }
          };
        }

        public void SetEnemyWaveData(List<List<EnemyPatterns>> ePatterns)
        {
            this.enemyPatterns = ePatterns;
            this._totalWave = this.enemyPatterns.Count;
        }

        public void PreDownloadNextWaveBunld()
        {
            // With 3 waves on wave 2 (index 1), the code asks for the bundles of patterns[2]. On
            // the last wave it asks for nothing.
            if (this.currentWaveIndex < this.enemyPatterns.Count - 1)
            {
                int nextWaveIndex = this.currentWaveIndex + 1;
                MessageManager.Instance.SendToListeners(new ObjectMessage(
                   "BattlePreparer.DownloadEnemyBundles",
                   this.enemyPatterns[nextWaveIndex]), null);
            }
        }

        public IEnumerator NextWave()
        {
            // The count is raised first. With 3 waves, moving past wave 3 gives 4 > 3, so no
            // banner is shown and IsEndOfBattle reports true.
            this._currentWave++;

            if (this.IsEndOfBattle())
            {
                /**
                Battle is End
                */
                yield break;
            }

            yield return StartCoroutine(
              this.DisplayEnemyWave()
            );// Transfer to next wave enemy.
        }

        /**
         * Check if the battle is final round.
         * 
         * @return If the battle is end, return true, otherwise return false.
         */
        public bool IsEndOfBattle()
        {
            return this._currentWave > this._totalWave;
        }

        public IEnumerator DisplayEnemyWave(int wave = -1)
        {
            // -1 keeps the current wave. Any other number jumps straight to that wave.
            if (wave != -1)
            {
                this._currentWave = wave;
            }
            this.SetWaveInfo();
            yield return StartCoroutine(enemyWaveView.Display(this.currentWave, this.totalWave));
        }

        private void SetWaveInfo()
        {
            // For example, wave 2 of 5 shows "2 / 5". During the tutorial it shows "2. " followed
            // by that step's label.
            string waveInfo = this._currentWave.ToString() + " / " + this._totalWave.ToString();

            if (!(VELNELIX.GAME.isFinishedTutorial))
            {
                waveInfo = this._currentWave.ToString() + ". " + this.tutorialWaves[this._currentWave];
            }
            enemyWaveView.labelWave.text = waveInfo;
        }

        public IEnumerator DisplayBossWarning()
        {
            bossWarning.SetActive(true);
            bossWarning.GetComponent<AnimGroupHandler>().replay = true;
            bossWarningTweenAlphas = bossWarning.transform.Find("Text").GetComponentsInChildren<TweenAlpha>();

            // The warning shows for 3 seconds. Then the text tweens fade alpha from 1 to 0 over 1
            // second before the object is hidden, about 4 seconds in all.
            yield return new WaitForSeconds(3.0f);

            foreach (var tween in bossWarningTweenAlphas)
            {
                tween.duration = 1.0f;
                tween.from = 1.0f;
                tween.to = 0.0f;
                tween.delay = 0.0f;
                tween.enabled = true;
                tween.PlayForward();
            }

            yield return new WaitForSeconds(1.0f);

            bossWarning.SetActive(false);
        }
    }
}
