using UnityEngine;
using System.Collections.Generic;
namespace Velnelix.ServerResponse {
	/// <summary>
	/// シナリオデータ格納クラス
	/// </summary>
	[System.Serializable]
	public class DataScenario : LocalStorage<DataScenario>
	{
		// 表情番号と表情ファイル名の接尾辞
		public static readonly Dictionary<int,string> feelingImageSuffixes = new Dictionary<int, string>
		{
		    { 0,"normal"},	//normal
		    { 1,"blush"	},	//blush
		    { 2,"angry"	},	//angry
		    { 3,"sad"	},	//sad
		    { 4,"smile"	},	//smile
		    { 5,"surprise"},//surprise
		    { 6,"ease"	},	//ease
		    { 7,"shout"	},	//shout
		    { 8,"serious"},	//serious
		    { 9,"panic"	},	//panic
		    {10,"worry"	},	//worry
		    {11,"annoyed"},	//annoyed
		};

		/// <summary>
		/// アイテム
		/// </summary>
		[System.Serializable]
		public class Item
		{
			/// <summary>
			/// An item can carry any subset of these tags. A tag missing from the JSON stays null.
			/// </summary>
			public AnimationEffect animation_effect;	//エフェクトタグ
			public Performer performer;					//演者タグ
			public MessageBox message_box;				//メッセージボックスタグ
			public Position position;					//演者位置タグ
			public Scene scene;							//背景タグ
			public SoundEffect sound_effect;			//サウンドタグ
		}
		
		/// <summary>
		/// エフェクトタグ
		/// </summary>
		[System.Serializable]
		public class AnimationEffect
		{
			// エフェクトの種類
			public enum Type
			{
				/// <summary>
				/// Newtonsoft stores enums as integers by default, so stored values follow
				/// declaration order. Add new members only at the end.
				/// </summary>
				None=0,		//エフェクト無し
				Show,		//表示
				Hide,		//非表示
				FadeOut,	//フェードアウト
				FadeIn,		//フェードイン
				Shake,		//揺らす
				BlackOut,	//黒へフェードアウト
				BlackIn,	//明るくなる
				WhiteOut,	//白へフェードアウト
				WhiteIn,	//白へフェードイン
				Flash		//画面フラッシュ
			}	
			// エフェクトを適用する場所
			public enum Target
			{
				/// <summary>
				/// Stored as an integer like Type, so keep the order and only append.
				/// </summary>
				All=0,					//すべて
				OnlyPerformer,			//演者のみ
				OnlyDialog,				//セリフのみ
				OnlyBackgroud,			//背景のみ
				PerformerAndDialog,		//演者とセリフ
				PerformerAndBackground,	//演者と背景
				DialogAndBackground		//セリフと背景
			}
			public Type type;	//エフェクトの種類
			public Target target; //エフェクトを適用する場所
			public int time;	//処理にかかる時間
		}
		
		/// <summary>
		/// 演者
		/// </summary>
		[System.Serializable]
		public class Performer
		{
			/// <summary>
			/// object_id is looked up in performerImagePrefixes, and feel in the shared
			/// feelingImageSuffixes.
			/// </summary>
			public int object_id;	//演技対象
			public int feel;		//表情番号
			/// <summary>
			/// ユニットのファイル名Prefix
			/// </summary>
			/// <value>The performer image prefix.</value>
			private Dictionary<int,string> performerImagePrefixes = new Dictionary<int, string>
			{
			    { 0,"none"},
			    { 1,"momona"},
			    { 2,"meiou_mask"},
			    { 3,"meiou_mask_off"},
			    { 4,"star_megami"},
			    { 5,"moon_megami"},
			    { 6,"earth_megami"},
			    { 7,"sun_megami"},
			    { 8,"senior_m"},
			    { 9,"meiou_1_before"},
			    {10,"meiou_1_after"},
			    {11,"yuusya"},	
			    {12,"momona_2"},
			    {13,"forest_wizard"},
			};

			/// <summary>
			/// 立ち絵のファイル名
			/// </summary>
			/// <value>The name of the performer image.</value>
			public string performerImageName
			{
				get
				{
					// Example: object_id 1 and feel 4 give "momona_smile". An unknown id makes its
					// part null, and concatenation treats null as empty, so an unknown object_id
					// with feel 4 gives "_smile".
					return performerImagePrefix + "_" + feelingImageSuffix;
				}
			}

			// object_idに対応したファイル名の接頭辞
			private string performerImagePrefix
			{
				get
				{
					string result = null;
					
					// ContainsKey guards the indexer, so an unknown id yields null instead of
					// throwing KeyNotFoundException.
					if(performerImagePrefixes.ContainsKey(object_id))
					{
						result = performerImagePrefixes[object_id];
					}
					
					return result;
				}
			}

			/// <summary>
			/// 表情番号に対応したファイル名
			/// </summary>
			/// <value>The feeling image suffix.</value>
			private string feelingImageSuffix
			{
				get
				{
					string result = null;
					
					if(feelingImageSuffixes.ContainsKey(feel))
					{
						result = feelingImageSuffixes[feel];
					}
					
					return result;
				}
			}
		}
		
		/// <summary>
		/// メッセージボックス
		/// </summary>
		[System.Serializable]
		public class MessageBox
		{
			public string name;		//キャラクター名
			public string message;	//メッセージ
			public int feel;		//表情番号
			
			/// <summary>
			/// 表情に対応したファイル名を返します
			/// </summary>
			/// <value>The feeling image suffix.</value>
			public string feelingImageSuffix
			{
				get
				{
					string result = null;
					
					// Same lookup as Performer. An unknown feel returns null, so callers must
					// handle null.
					if(feelingImageSuffixes.ContainsKey(feel))
					{
						result = feelingImageSuffixes[feel];
					}
					
					return result;
				}
			}
		}
		
		/// <summary>
		/// 演者位置
		/// </summary>
		[System.Serializable]
		public class Position
		{
			// 演技を行う位置
			public enum Point
			{
				/// <summary>
				/// Declaration order is the stored integer, so append new points only at the end.
				/// </summary>
				None=0,	//表示しない
				Center,	//中央
				Left,
				Right,
				LeftOver,
				RrightOver
			}	
			public Point point;	//演技を行う位置
			public int time;	//演技位置までの移動にかかる時間
		}
		
		/// <summary>
		/// 背景
		/// </summary>
		[System.Serializable]
		public class Scene
		{
			public string background_id;	//背景ファイル名
						/// <summary>
			/// 背景ファイル名
			/// </summary>
			/// <value>The name of the background image.</value>
			public string backgroundImageName
			{
				get
				{
					// The id is used as the file name directly, with no lookup table.
					return background_id;
				}
			}
		}
		
		/// <summary>
		/// サウンド
		/// </summary>
		[System.Serializable]
		public class SoundEffect
		{
			public string sound_id;	//サウンドファイル名
		}
		
		public Item[] items;
		public int stage_id;
		public int mission_id;
		public string timing;
		/// <summary>
		/// These keep 1 when the JSON omits them, because Newtonsoft leaves the initializer value
		/// in place.
		/// </summary>
		public int story_id=1;
		public int area_id=1;
	}
}
