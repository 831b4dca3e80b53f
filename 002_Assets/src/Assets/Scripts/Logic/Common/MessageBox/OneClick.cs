/*
 * Builds a single-button window on the "OneClick Message" template. contentLabel fills the default
 * Normal layout, and the title, confirm label and both confirm callbacks are copied into the
 * setting when Display runs. No cancel button is set, and the view wires only the confirm button
 * for this template type.
 */
using MessageBox;
using System;

namespace MessageBox {
	/// <summary>
	/// 「确认窗口中”确认“按钮用”至下一画面“专用”显示图层」中使用的内容。
	/// </summary>
	public class OneClick : MessageBoxController {

		#region Variables
		public string titleLabel = string.Empty;

		public string contentLabel = string.Empty;

		public string confirmButtonLabel = StringExtension.Localize ("Sc_battle_quest_btn_confirm");

		public Action OnConfirmButtonClicked {
			get;
			set;
		}

		public Action OnConfirmButtonTweenFinished {
			get;
			set;
		}
		
		protected override string templateName {
			get {
				return "OneClick Message";
			}
		}

		#endregion
		#region Methods
		protected override void GenerateDefaultLayout () {
			base.GenerateDefaultLayout ();
			Normal layout = this.layout as Normal;
			layout.contentLabel.text = contentLabel;
			this.layout = layout;
		}

		protected override void GenerateWindowSetting () {
			base.GenerateWindowSetting ();
			setting.titleStr = titleLabel;
			setting.templateType = ETemplate.OneClick;
			setting.confirm = new MessageButton ();
			setting.confirm.label = confirmButtonLabel;
			setting.confirm.OnClick = OnConfirmButtonClicked;
			setting.confirm.OnTweenFinished = OnConfirmButtonTweenFinished;
		}
		#endregion
	}
}
