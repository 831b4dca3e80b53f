/*
 * Label and callbacks for one window button, used by WindowSetting.
 */
using System;

namespace MessageBox
{
	[System.Serializable]
	public class MessageButton {

		#region Variables
		public string label;
		public Action OnClick;
		public Action OnTweenFinished;
		#endregion
	}
}
