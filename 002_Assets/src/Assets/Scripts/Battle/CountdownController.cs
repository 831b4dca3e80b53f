using UnityEngine;

namespace Pelsaza.Battle {
	/// <summary>
	/// 戦闘開始ボタンとフィーバーの受付
	/// </summary>
	public class CountdownController : MonoBehaviour {
		public CountdownView countdownView;
		public FeverView feverView;
		public UIEventListener fightButton;

		private void Awake() {
			this.fightButton.onClick += this.OnFightButtonClicked;
			UIEventListener.Get(this.feverView.gameObject).onClick += this.OnFeverClicked;
		}

		public void DisplayFightButton(bool display) {
			this.fightButton.gameObject.SetActive(display);
		}

		// フィーバーゲージが満タンなら、フィーバー（コンボ）を受け付ける
		public void DisplayFeverComponent(bool isFeverReady) {
			this.feverView.InitFeverView(isFeverReady);
		}

		// コンボの受付が終わったので戦闘を始める
		public void OnComboFinished(Message m) {
			this.ChangeBattleState(BattleManager.BattleState.BattleStart);
		}

		private void OnFightButtonClicked(GameObject go) {
			this.ChangeBattleState(BattleManager.BattleState.BattleStart);
		}

		private void OnFeverClicked(GameObject go) {
			this.ChangeBattleState(BattleManager.BattleState.ComboCountdown);
		}

		private void ChangeBattleState(BattleManager.BattleState state) {
			MessageManager.Instance.SendToListeners(new ObjectMessage(BattleManager.MSG_ChangeState, state), null);
		}
	}
}
