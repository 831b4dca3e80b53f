using Constants;
using System;

namespace Constants
{
    /// <summary>
    /// ゲーム全体で使う固定値を格納する.マスタデータで定義されるものは対象外です
    /// </summary>
    public class GameSettings
    {
        /// <summary>
        /// This is computed on every access from the local clock, DateTime.Now. It is 5 before a
        /// fixed cutoff moment and 10 from that moment on. The cutoff string is parsed on each
        /// read.
        /// </summary>
        public static float STA_RECOVER_TIME
        {
            get
            {
                var result = 5f;

                if (DateTime.Now >= DateTime.Parse("04/04/2014 12:00:00"))
                {
                    result = 10f;
                }
                
                return result;
            }
        }
    }
	/// <summary>
	/// 	レスポンスのエラーコードを定義した内部クラス
	/// 
	/// </summary>
	public class ResponseInfo
	{
		/// <summary>
		/// 	'MaxExceededError'等のエラーコード
		/// </summary>
		public class ERROR_CODE
		{
			/// <summary>ユニット所持数最大到達エラー</summary>
			public const string MAX_UNIT = "max_unit";

			/// <summary>コイン所持数最大到達エラー</summary>
			public const string COIN_IS_FULL = "coin_is_full";

            /// <summary>ドロップキャッシュ所持数最大到達エラー</summary>
            public const string MONEY_IS_FULL = "money_is_full";
            
            /// <summary> 武器所持数 到達可能最大値 ERROR </summary>
			public const string WEAPON_IS_FULL = "max_weapon";
			
            /// <summary> 防具所持数 到達可能最大値 ERROR </summary>
            public const string ARMOR_IS_FULL = "max_armor";
			
            /// <summary> 装飾品所持数 到達可能最大値 ERROR </summary>
            public const string ACCESSORY_IS_FULL = "max_accessory";
			
            /// <summary> ユニットを構成する騎士団の上限値の到達状態 ERROR  </summary>
            public const string DOES_NOT_HAVE_UNIT_AVAILABLE_SPACE = "does_not_have_unit_available_space";
			
            // 招待可能フレンド上限値到達状態
			public const string INVITE_HOST_MAX = "max_hosted_count";
			
            // 招待出来る回数を超えていた場合に起こるエラー
			public const string INVITE_REPEAT = "mutual_invitation";
		}
	}
}
