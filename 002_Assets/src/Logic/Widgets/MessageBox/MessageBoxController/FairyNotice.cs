/*
 * Builds and shows a localized notice window for dialogue guidance. Show fills title, content,
 * display time and click callback, generates a FairyNoticeLayout holding the content text, and
 * calls Display. During window-setting generation the template type is forced to FairyNotice after
 * the base settings, and the click callback is then passed to the view.
 */
using UnityEngine;
using System;
using MessageBox;
using PathologicalGames;

namespace MessageBox
{
	/// <summary>
	/// 對話指引所使用的通知窗的資料。
	/// </summary>
	/// 通知窗是專門作爲對話指引所使用。因指引要求不同的大小，狀態必須個別
	/// 處理。
	public class FairyNotice : Notice
	{
		#region Variables
		public Action onClickCallback;
		#endregion

		protected override string templateName { get { return "Fairy Notice Message"; } }
		protected override void GenerateWindowSetting () {
			base.GenerateWindowSetting ();
			setting.templateType = ETemplate.FairyNotice;
			SetupView ();
		}

		/// <summary>
		/// Copies the callback only when one is set, so a view without a callback keeps its own
		/// onClickCallback; handler is assumed to be a FairyNoticeView.
		/// </summary>
		protected virtual void SetupView () {
			if(onClickCallback != null) {
				FairyNoticeView view = handler as FairyNoticeView;
				view.onClickCallback = onClickCallback;
			}
		}
		
		public static void Show(string titleLocKey, string contentLocKey, float duringTime, Action onClickCallback) {
			FairyNotice notice = new FairyNotice ();
			notice.titleLabel = Localization.instance.Get (titleLocKey);
			notice.contentLabel = Localization.instance.Get (contentLocKey);
			notice.onClickCallback = onClickCallback;
			notice.duringTime = duringTime;
			// 設定預設佈局 FairyNotice;
			FairyNoticeLayout layout = MessageLayoutTool.Generate (ELayout.FairyNoticeLayout) as FairyNoticeLayout;
			layout.contentLabel.text = notice.contentLabel;
			notice.layout = layout;

			notice.Display ();
		}
	}
}
