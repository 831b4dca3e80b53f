using UnityEngine;

namespace MessageBox
{
	/// <summary>
	/// Default layout; the base GenerateDefaultLayout clears its label and sets the width to 810.
	/// </summary>
	public class Normal : MessageLayout {

		#region Variables

		/// <summary>
		/// 顯示在此佈局上，描述訊息的 <see cref="UILabel" />。
		/// </summary>
		/// <value>The content label.</value>
		public UILabel contentLabel;

		#endregion
	}
}
