using System;
using UnityEngine;

namespace Velnelix {

	/// <summary>
	/// 端末のタイムゾーン(UTCとの時差)
	/// </summary>
	public static class TimeZone {

		private const string LOCAL_OFFSET_KEY = "velnelix_playerprefs_key_timezone";

		/// <summary>
		/// 端末の現在の時差を "+09:00" の形で返す
		/// </summary>
		public static string GetCurrentOffset() {
			TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
			return (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm");
		}

		/// <summary>
		/// サーバーに登録した時差を端末に保存する
		/// </summary>
		public static void SetLocalOffset(string offset) {
			PlayerPrefs.SetString(LOCAL_OFFSET_KEY, offset);
		}
	}
}
