using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace Constants
{
	/// <summary>
	/// Audioリソースです。
	/// </summary>
	public class AudioRes
	{
		#region BGM
		/// <summary>
		/// BGM_01.
		/// </summary>
		public const string BGM_Normal = "BGM_01";
		/// <summary>
		/// BGM_02.
		/// </summary>
		public const string BGM_Battle_Normal = "BGM_02";
		/// <summary>
		/// BGM_03.
		/// </summary>
		public const string BGM_Battle_Boss = "BGM_03";
		/// <summary>
		/// begin.
		/// </summary>
		public const string BGM_Register = "begin";

		/// <summary>
		/// normal_ui.
		/// </summary>
		public const string BGM_Normal_Ui = "normal_ui";
		
		/// <summary>
		/// fort.
		/// </summary>
		public const string BGM_Fort = "fort";
		
		/// <summary>
		/// quest_menu.
		/// </summary>
		public const string BGM_Quest_Menu = "quest_menu";
		#endregion

		#region SE
		/// <summary>
		/// bt_preskill.
		/// </summary>
		public const string SE_Combo = "bt_preskill";
		
		/// <summary>
		/// bt_preskill.
		/// </summary>
		public const string SE_Skill = "bt_preskill";
		
		/// <summary>
		/// bt_victory
		/// </summary>
		public const string SE_Win = "bt_victory";
		
		/// <summary>
		/// bt_defeat
		/// </summary>
		public const string SE_Lose = "bt_defeat";
		
		/// <summary>
		/// bt_dead
		/// </summary>
		public const string SE_Dead = "bt_dead";
		
		/// <summary>
		/// bt_hit
		/// </summary>
		public const string SE_Hit = "bt_hit";
		
		/// <summary>
		/// bt_swing
		/// </summary>
		public const string SE_Miss = "bt_swing";
		
		/// <summary>
		/// bt_buff
		/// </summary>
		public const string SE_Buff = "bt_buff";
		
		/// <summary>
		/// bt_debuff
		/// </summary>
		public const string SE_Debuff = "bt_debuff";
		
		/// <summary>
		/// なし
		/// </summary>
		public const string SE_Element_0 = "";
		
		/// <summary>
		/// bt_fire
		/// </summary>
		public const string SE_Element_1 = "bt_fire";
		
		/// <summary>
		/// bt_aqua
		/// </summary>
		public const string SE_Element_2 = "bt_aqua";
		
		/// <summary>
		/// bt_wind
		/// </summary>
		public const string SE_Element_3 = "bt_wind";
		
		/// <summary>
		/// bt_earth
		/// </summary>
		public const string SE_Element_4 = "bt_earth";
		
		/// <summary>
		/// なし
		/// </summary>
		public const string SE_Element_5 = "";
		
		/// <summary>
		/// bt_dark
		/// </summary>
		public const string SE_Element_6 = "bt_dark";
		
		/// <summary>
		/// なし
		/// </summary>
		public const string SE_Element_7 = "";
		/// <summary>
		/// bt_bossup
		/// </summary>
		public const string SE_PreBoss = "bt_bossup";

		/// <summary>
		/// bt_click.
		/// </summary>
		public const string SE_Bt_Click = "bt_click";

		/// <summary>
		/// カード1枚の抽出演出。
		/// </summary>
		public const string SE_Gacha_1 = "ui_gatcha1";
		
		/// <summary>
		/// カード2枚の抽出演出
		/// </summary>
		public const string SE_Gacha_2 = "ui_gatcha2";
		
		/// <summary>
		/// カード3枚の抽出演出。
		/// </summary>
		public const string SE_Gacha_3 = "ui_gatcha3";

		/// <summary>
		/// ui_enhance.
		/// </summary>
		public const string SE_Powerup = "ui_enhance";

		/// <summary>
		/// ui_enhance.
		/// </summary>
		public const string SE_Evolution = "ui_enhance";

		/// <summary>
		/// ui_counting.
		/// </summary>
		public const string SE_Counting = "ui_counting";

		/// <summary>
		/// ui_click.
		/// </summary>
		public const string SE_Click = "ui_click";
		
		/// <summary>
		/// ui_cancel.
		/// </summary>
		public const string SE_Cancel = "ui_cancel";

		/// <summary>
		/// ui_sell.
		/// </summary>
		public const string SE_SELL = "ui_sell";
		
		/// <summary>
		/// Pre-Combine.
		/// </summary>
		public const string SE_PRE_COMBINE = "ui_pre_combine";

		/// <summary>
		/// Combine.
		/// </summary>
		public const string SE_COMBINE = "ui_combine";
		
		/// <summary>
		/// Open.
		/// </summary>
		public const string SE_Open = "ui_open";

		/// <summary>
		/// ui_textdrop.
		/// </summary>
		public const string SE_TextDrop = "ui_textdrop";

		/// <summary>
		/// ui_pre_gacha.
		/// </summary>
		public const string SE_Pre_Gacha = "ui_pre_gacha";

		/// <summary>
		/// ui_chin.
		/// </summary>
		public const string SE_Chin = "ui_chin";

		/// <summary>
		/// bt_fit
		/// </summary>
		public const string SE_Fit = "bt_fit";

		/// <summary>
		/// bt_heal
		/// </summary>
		public const string SE_Heal = "bt_heal";

		/// <summary>
		/// bt_hit2
		/// </summary>
		public const string SE_Hit2 = "bt_hit2";

		/// <summary>
		/// bt_fever_full
		/// </summary>
		public const string SE_FeverFull = "bt_fever_full";

		
		/// <summary>
		/// bt_fever_start
		/// </summary>
		public const string SE_FeverStart = "bt_fever_start";

		
		/// <summary>
		/// bt_no
		/// </summary>
		public const string SE_No = "bt_no";
		
		/// <summary>
		/// bt_drop.
		/// </summary>
		public const string SE_Bt_Drop = "bt_drop";

		/// <summary>
		/// bt_drag.
		/// </summary>
		public const string SE_Bt_Drag = "bt_drag";

		/// <summary>
		/// bt_combo_counting.
		/// </summary>
		public const string SE_Bt_Combo_Counting = "bt_combo_counting";

		/// <summary>
		/// EP_DD.
		/// </summary>
		public const string SE_DD = "EP_DD";

		/// <summary>
		/// EP_DW.
		/// </summary>
		public const string SE_DW = "EP_DW";
		
		/// <summary>
		/// ES_DA
		/// </summary>
		public const string SE_DA = "ES_DA";
		
		/// <summary>
		/// ES_DE
		/// </summary>
		public const string SE_DE = "ES_DE";
		
		/// <summary>
		/// Fever
		/// </summary>
		public const string SE_Fever = "Fever";

		/// <summary>
		/// Full
		/// </summary>
		public const string SE_Full = "Full";

		/// <summary>
		/// max_evolution
		/// </summary>
		public const string SE_Max_Evolution = "max_evolution";

		/// <summary>
		/// Rising
		/// </summary>
		public const string SE_Rising = "Rising";

		/// <summary>
		/// summon_StarDrop.
		/// </summary>
		public const string Summon_Star_Drop = "summon_StarDrop";

		/// <summary>
		/// summon_StarWave.
		/// </summary>
		public const string Summon_Star_Wave = "summon_StarWave";

		#endregion
		
		
		/// <summary>
		/// 全部の音響リソースの名前と値の辞書を作る。
		/// key: リソース名。
		/// Value: 音響ポップ画面で表示される名前。
		/// </summary>
		/// <returns>リソース辞書。</returns>
		public static Dictionary<string, string> CreateSoundPopList()
		{
			// Keys are field names and therefore unique. Two fields that share a value, such as
			// SE_Combo and SE_Skill, both get their own entries.
			Dictionary<string, string> list = new Dictionary<string, string>();

			//ビジョン上のソートしやすく、開発者しやすい。所以、取得したFieldInfo[]を名前によって並び変える。
			List<FieldInfo> field_list = new List<FieldInfo>(typeof(AudioRes).GetFields());
			// GetFields returns public fields in no guaranteed order, so they are sorted by name
			// to give a stable list.
			field_list.Sort(delegate(FieldInfo x, FieldInfo y)
			{
				// string.CompareTo is culture-aware, not ordinal, so the order follows the current
				// culture's rules.
				return x.Name.CompareTo(y.Name);
			});
			
			foreach(FieldInfo f in field_list)
			{
				string lbl = f.Name;
				// Only the first underscore splits the name. Any later underscores stay in the
				// second part.
				int n = f.Name.IndexOf('_');
				// n > 0 leaves a name unsplit when it has no underscore, or only a leading one.
				if(n > 0)
				{
					// Example: SE_Element_1 gives the label "SE/Element_1", and BGM_Battle_Boss
					// gives "BGM/Battle_Boss".
					lbl = string.Format("{0}/{1}", f.Name.Substring(0, n), f.Name.Substring(n+1, f.Name.Length - n - 1));
				}

				// GetRawConstantValue throws for a field that is not const, so every public field
				// in this class must stay a const. Example entry: key "SE_Click", value "SE/Click
				// ( ui_click )".
				list.Add(f.Name, string.Format("{0} ( {1} )", lbl, f.GetRawConstantValue().ToString()));
			}
			return list;
		}
	}
}
