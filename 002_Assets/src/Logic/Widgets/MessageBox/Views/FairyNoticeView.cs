/*
 * View for the guide notice. The background grows to fit the fairy sprite, and any click runs the
 * stored callback and hides the window, whatever the template type.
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
	public class FairyNoticeView : MessageBoxView
	{

		#region Variables

		/// <summary>
		/// 精靈佈局上的精靈圖元件。
		/// </summary>
		public UISprite spriteFairy;
		[HideInInspector]
		public Action onClickCallback;

		#endregion
		#region Methods

		protected override void SetupWindow() {
			base.SetupWindow();
			// E.g. a 300 high sprite and a 260 high background give a height of 378.
			background.height = Mathf.Max(background.height, spriteFairy.height + 78);
		}

		/// <summary>
		/// Without a positive stay time, the window is not closed by the timer.
		/// </summary>
		protected override IEnumerator waitForStayTime() {
			if (this.stayTime > 0){
				yield return StartCoroutine(base.waitForStayTime()); 
			}
			yield return new WaitForSeconds(0);
		}

		protected override void OnClick ()
		{
			if (this.stayTime > 0){ 
				this.StopCoroutine("waitForDuration");
			}

			if(onClickCallback != null) {
				onClickCallback.Invoke();
			}

			Display(false);
		}
		#endregion
	}
}
