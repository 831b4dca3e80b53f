/*
 * Drives one pooled message window: SetupLayout places the layout, sizes the background, and wires
 * the buttons; Display then slides the window in or out with one shared TweenPosition.
 * currentStage records whether the window is shown, and it gates both repeated Display calls and
 * button clicks. Notice and FairyNotice windows close by themselves after stayTime once the
 * slide-in ends. When the slide-out ends, the OnExit subscribers run; button handlers add
 * themselves to OnExit when clicked. OnSpawned and OnDespawned reset this state so a reused
 * instance starts clean.
 */
using UnityEngine;
using System;
using System.Collections;

namespace MessageBox
{
	/// <summary>
	/// 依 <see cref="MessageBox.WindowSetting" /> 描述訊息窗的行為。
	/// </summary>
	/// 利用 <see cref="MessageBox" /> 資料訊息來控制訊息窗行為，將兩類別切割出來，是為了讓
	/// <see cref="MessageBox" /> 可以比較直覺及簡化，使用者使用起來也不會感到動輒就要翻十幾
	/// 行來看 <see cref="MessageBox" /> 實際做了要事。
	public class MessageBoxView : MonoBehaviour
	{
		#region Variables

		public UILabel labelTitle;
		
		protected GameObject titleObject;
		
		public UISprite background;

		public Transform anchorTop;
		
		public Transform anchorCenter;
		
		public Transform anchorBottom;
		
		public UIButton confirmButton;
		
		public UIButton cancleButton;
		
		public TweenPosition displayTween;

		public float tweenDuration = 0.3f;
		
		protected float stayTime;
		
		private bool currentStage;
		
		private MessageLayout layout;
		
		private WindowSetting setting;
		
		public event Action OnExit; 
		#endregion

		#region Methods

		void Awake () {
			// Requires a child at "Anchor Top/Title Object"; SetupWindow and SetupLayout toggle
			// and read its active state.
			titleObject = transform.Find ("Anchor Top/Title Object").gameObject;
		}
		
		void OnSpawned() {
			// Drops exit handlers left by the previous use of this pooled instance, and marks it
			// hidden so the first Display(true) runs.
			OnExit = null;
			currentStage = false;
		}
		
		void OnDespawned() {
			Transform unitIconTransformListRoot = this.anchorBottom.FindChild ("_unitIconRoot");
			if (unitIconTransformListRoot != null) {
				for(int i=0, im=unitIconTransformListRoot.childCount; i<im; i++) {
					UnitIconRuntimePool.DespawnUnitIcon (unitIconTransformListRoot.GetChild (0).gameObject);
				}
			}
			
			// Stops a pending auto-close coroutine so it cannot hide a later reuse of this
			// instance.
			stayTime = 0;
			StopAllCoroutines ();
		}

		/// <summary>
		/// 加入通知窗停留時會讓點擊自動關閉的機制。
		/// </summary>
		protected virtual void OnClick () {
			// Only Notice windows close on click; FairyNotice and button templates ignore this
			// path.
			if (setting.templateType == ETemplate.Notice) {
				this.StopCoroutine("waitForDuration");
				Display (false);
			}
		}

		/// <summary>
		/// 利用相關佈局及設定訊息窗的佈局。
		/// </summary>
		/// <returns>The layout.</returns>
		/// <param name="layout">專用訊息佈局/. <see cref="MessageBox.MessageLayout" />.</param>
		/// <param name="settring">訊息窗相關設定。 <see cref="MessageBox.WindowSetting" />.</param>
		public virtual void SetupLayout(MessageLayout _layout, WindowSetting _setting) {
			this.layout = _layout;
			this.setting = _setting;
			stayTime = _setting.stayTime;

			// Deploy must come before SetupWindow, because the auto size measures the layout's
			// bounds under the anchor.
			layout.Deploy(this.anchorCenter);

			SetupWindow();
			
			Vector3 pos = layout.transform.localPosition;
			// Button templates raise the layout by 15, and by another 15 when SetupWindow has
			// hidden the empty title, giving 30 in total.
			if (_setting.templateType == ETemplate.OneClick || _setting.templateType == ETemplate.Confirm) {
				pos.y += 15f;
				if (!titleObject.gameObject.activeSelf) {
					pos.y += 15f;
				}
			}
			layout.transform.localPosition = pos;

			if (setting.templateType == ETemplate.OneClick || setting.templateType == ETemplate.Confirm) {
				SetupButton ();
			}
		}

		/// <summary>
		/// 設定訊息窗的相關部分。
		/// </summary>
		protected virtual void SetupWindow() {
			labelTitle.text = setting.titleStr;
			// An empty or null title hides the title object.
			titleObject.SetActive(!string.IsNullOrEmpty (setting.titleStr));
			if (setting.useNGUIAutoSize) {
				Bounds info = NGUIMath.CalculateRelativeWidgetBounds(layout.transform);
				background.width = setting.backgoundWidth;
				// The height is 245 plus the measured layout height; for example, a 100-unit-tall
				// layout gives 345. The width is never auto-sized.
				background.height = 245  + Convert.ToInt32 (info.size.y);
			} else {
				background.width = setting.backgoundWidth;
				background.height = setting.backgoundHeight;
			}
		}

		/// <summary>
		/// 設定訊息窗內的按鈕，包括按鈕文字及點擊後所要產生的動作。
		/// </summary>
		private void SetupButton () {
			if (confirmButton != null) {
				SetupButtonProcess (confirmButton.gameObject, this.setting.confirm);
			}
			// The cancel button is wired only for Confirm, so OneClick shows just the confirm
			// action.
			if (cancleButton != null && setting.templateType == ETemplate.Confirm) {
				SetupButtonProcess (cancleButton.gameObject, this.setting.cancle);
			}
		}

		private void SetupButtonProcess (GameObject btn, MessageButton data) {
			btn.GetComponentInChildren<UILabel> ().text = data.label;
			UIEventListener.Get (btn).onClick = delegate (GameObject go) {
				// Ignores clicks while the window is hidden or sliding out, so one click cannot
				// fire the action twice.
				if (currentStage == false) {
					return;
				}
				if (data.OnClick != null) {
					data.OnClick.Invoke ();
				}
				Display (false);
				// The handler is added after the exit tween starts, but the tween finishes later,
				// so it still runs in OnExitingTweenFinished.
				OnExit += data.OnTweenFinished;
			};
		}
		

		/// <summary>
		/// 訊息窗動畫的待機時間。
		/// </summary>
		protected virtual IEnumerator waitForStayTime () {
			yield return new WaitForSeconds (stayTime);
			Display (false);
		}

		/// <summary>
		/// 訊息窗生成動畫。
		/// </summary>
		/// <param name="state">[true]訊息窗生成動畫. [false]訊息窗退場動畫.</param>
		public void Display (bool state) {
			// Repeating the current state does nothing, which keeps a running tween from
			// restarting.
			if (currentStage == state) {
				return;
			}
			currentStage = state;
			if (state) {
				setDisplayParam();
			} else {
				setExitParam();
			}
			
			displayTween.duration = tweenDuration;
			displayTween.Reset ();
			displayTween.Play (true);
		}

		/// <summary>
		/// 訊息窗生成動畫所需的從 A 點到 B 點的參數。
		/// </summary>
		private void setDisplayParam() {
			// Slides in from 650 units to the right to the origin; exit continues 650 units to the
			// left.
			displayTween.from = new Vector3(650, 0, 0);
			displayTween.to = Vector3.zero;
			// Clearing first keeps only one finish callback on the shared tween.
			displayTween.onFinished.Clear();
			displayTween.onFinished.Add(new EventDelegate(this.OnDisplayedOver));

		}

		/// <summary>
		/// 訊息窗退場動畫所需的從 A 點到 B 點的參數。
		/// </summary>
		private void setExitParam() {
			displayTween.from = Vector3.zero;
			displayTween.to = new Vector3(-650, 0, 0);
			displayTween.onFinished.Clear();
			displayTween.onFinished.Add(new EventDelegate(this.OnExitingTweenFinished));
		}

		private void OnDisplayedOver () {
			// Only auto-closing templates start the countdown; button windows stay until a button
			// is clicked.
			if (this.setting.templateType == ETemplate.Notice || this.setting.templateType == ETemplate.FairyNotice) {
				StartCoroutine(waitForStayTime());
			}
		}

		private void OnExitingTweenFinished () {
			// Clears the finish callback so the next Display sets its own.
			displayTween.onFinished.Clear ();
			if (this.OnExit != null) {
				this.OnExit ();
			}
		}
		#endregion
	}
}
