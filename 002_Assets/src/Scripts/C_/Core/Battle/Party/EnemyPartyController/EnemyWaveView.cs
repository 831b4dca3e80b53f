/*
 * Plays the wave banner tweens and waits for them. Only the tweeners on this object set the wait
 * time. The waveChange tweeners play alongside but are not counted.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
    public class EnemyWaveView : MonoBehaviour
    {
        public GameObject waveChange;

        public UILabel labelWave;

        public UISprite background;

        UITweener[] tweeners;

        UITweener[] waveChangeTweeners;

        float totalTweenDuration;

        private void Awake()
        {
            tweeners = this.GetComponents<UITweener>();
            waveChangeTweeners = waveChange.GetComponents<UITweener>();

            // 如果還沒結束教學 延後秀出戰鬥的標題
            if (!(VELNELIX.GAME.isFinishedTutorial))
            {
                // Needs at least two tweeners on each object. During the tutorial, the second ones
                // start 2 seconds later, which also adds 2 seconds to the wait.
                tweeners[1].delay = 2;
                waveChangeTweeners[1].delay = 2;

                background.width = 500;
                background.height = 120;
            }
        }

        public System.Collections.IEnumerator Display(int wave, int totalWave)
        {
            // The total is reset on each call so waits do not build up. Durations of 0.5 and 0.5
            // with delays of 0 and 2 give a 3 second wait.
            this.totalTweenDuration = 0;
            PlayeTween();

            yield return new WaitForSeconds(this.totalTweenDuration);
        }

        private void PlayeTween()
        {
            foreach (var tweener in this.tweeners)
            {

                tweener.Reset();
                tweener.PlayForward();
                // The wait adds up every tweener's duration and delay rather than taking the
                // longest, even though the tweeners start together.
                this.totalTweenDuration += tweener.duration;
                this.totalTweenDuration += tweener.delay;
            }

            foreach (var tweener in this.waveChangeTweeners)
            {
                tweener.Reset();
                tweener.PlayForward();
            }
        }
    }
}
