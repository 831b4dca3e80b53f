using UnityEngine;
using System;

namespace MessageBox
{
	/// <summary>
	/// 訊息窗的初始化設定。
	/// </summary>
	/// 原本可將此資料包在 <see cref="MessageBox" /> 內，但又想保持物件資料的最簡化，
	/// 因此才將其獨立抽出。
	[Serializable]
	public class WindowSetting
	{

		#region Variables
		/// <summary>
		/// 訊息窗的功能型態類型。
		/// </summary>
		/// <value>The type of the template.</value>
		public ETemplate templateType;
		/// <summary>
		/// 确认按钮在订窗口上的设定。
		/// </summary>
		/// <value>The confirm.</value>
		public MessageButton confirm;
		/// <summary>
		/// 取消按钮在订窗口上的设定。
		/// </summary>
		/// <value>The cancle.</value>
		public MessageButton cancle;
		/// <summary>
		/// 訊息視窗自動計算時的最大寬度。
		/// </summary>
		/// <value>The width of the backgond.</value>
		public int backgoundWidth;
		/// <summary>
		/// 訊息視窗自動計算時的最大高度。
		/// </summary>
		/// <value>The height of the backgond.</value>
		public int backgoundHeight;
		/// <summary>
		/// 訊息視窗的標題。
		/// </summary>
		/// <value>The title string.</value>
		public string titleStr = string.Empty;
		/// <summary>
		/// 訊息窗格式是為 <see cref="MessageBox.ETemplate.Notice" /> 或 <see cref="MessageBox.ETemplate.FairyNotice" /> 時所需的停留時間。
		/// </summary>
		/// <value>The stay time.</value>
		public float stayTime = 1.5f;
		/// <summary>
		/// 訊息視窗的大小是否 NGUI 自己計算。
		/// </summary>
		/// <value><c>true</c> if use ngu ito size; otherwise, <c>false</c>.</value>
		public bool useNGUIAutoSize = true;

		#endregion
	}
}
