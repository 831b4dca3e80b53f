using UnityEngine;

namespace Pelsaza.Battle {
	/// <summary>
	/// フィーバーゲージとコンボの制限時間の表示
	/// </summary>
	public class CountdownView : MonoBehaviour {
		public SliderHandler CDSliderHandler;
		public TimerBase timer;

		// 制限時間のカウントダウンを始める
		public void Countdown(float seconds) {
			this.timer.StartTimer(seconds);
		}
	}
}
