/*
 * Describes a two-button confirmation window. It picks the "Confirm Message" template, puts
 * contentLabel into the base class's default Normal layout, and copies the title, both button
 * labels and the four callbacks into the window setting. Those copies are taken when Display
 * builds the setting, so labels and callbacks must be assigned before Display is called.
 */
using System;
using MessageBox;

namespace MessageBox {
	/// <summary>
	/// 「清單显示状态的窗口」专用图层中使用的内容。
	/// </summary>
	public class Confirm : MessageBoxController {

		#region Variables

		public string titleLabel = string.Empty;
		
		public string contentLabel = string.Empty;
		
		/// <summary>
		/// Button labels default to localized text fetched once, when the object is constructed;
		/// assign over them to show other text.
		/// </summary>
		public string confirmButtonLabel = StringExtension.Localize ("Sc_battle_quest_btn_confirm");
		
		public string cancelButtonLabel = StringExtension.Localize ("Sc_battle_quest_btn_cancel");
		
		public Action OnConfirmButtonClicked {
			get;
			set;
		}

		public Action OnConfirmButtonTweenFinished {
			get;
			set;
		}
		
		public Action OnCancelButtonClicked {
			get;
			set;
		}
		
		public Action OnCancelButtonTweenFinished {
			get;
			set;
		}
		
		protected override string templateName {
			get {
					return "Confirm Message";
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
			setting.templateType = ETemplate.Confirm;
			setting.confirm = new MessageButton ();
			setting.confirm.label = confirmButtonLabel;
			setting.confirm.OnClick = OnConfirmButtonClicked;
			setting.confirm.OnTweenFinished = OnConfirmButtonTweenFinished;
			setting.cancle = new MessageButton ();
			setting.cancle.label = cancelButtonLabel;
			setting.cancle.OnClick = OnCancelButtonClicked;
			setting.cancle.OnTweenFinished = OnCancelButtonTweenFinished;
		}
		#endregion
	}
}
