/*
 * Builds a timed notice window. The default Normal layout shows contentLabel, and the setting
 * turns auto size off, so the background takes the fixed 588 by 260 size; duringTime becomes the
 * stay time. The view starts that countdown after its show tween ends, and a click closes the
 * window early.
 */
using MessageBox;

namespace MessageBox {
	/// <summary>
	/// 「显示经过设定时间后会消失的窗口」专用图层中使用的内容。
	/// </summary>
	public class Notice : MessageBoxController {

		#region Variables

		/// <summary>
		/// 訊息窗的標題。
		/// </summary>
		public string titleLabel = string.Empty;

		/// <summary>
		/// 訊息窗的內容。
		/// </summary>
		public string contentLabel = string.Empty;

		/// <summary>
		/// 訊息窗生成後留的時間。
		/// </summary>
		public float duringTime = 1.5f;
		
		protected override string templateName { get { return "Notice Message"; } }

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
			setting.templateType = ETemplate.Notice;
			setting.titleStr = titleLabel;
			setting.useNGUIAutoSize = false;
			setting.stayTime = duringTime;
		}
		#endregion
	}
}
