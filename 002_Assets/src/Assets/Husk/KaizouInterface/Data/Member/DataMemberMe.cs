/*
 * Holds the member's own account state under item and derives progress values from it on each
 * read. member_level is computed from member_exp through FORMULA. The experience properties chain
 * from it: the thresholds for the current and next level, their difference, and the experience
 * earned past the current threshold. Stamina and title are likewise recomputed from stamina_at,
 * max_stamina and honor_level. The unit-capacity check reads the shared CommData.UnitList, so none
 * of these values is stored.
 */
using System;
using UnityEngine;

using Newtonsoft.Json;
using static VELNELIX;

[System.Serializable]
// 会员の基本情报
public class DataMemberMe : LocalStorage<DataMemberMe>
{
    public Item item;

    [System.Serializable]
    public class Item
    {
        public long member_id;                  // プレイヤーID
        public int diamond;          // ダイヤ
        public int coin;             // 会员コイン
        public long money;                // 会员のお金
        public string patroled_at;       // パトロールした时
        public int max_friend_count; // 友人の最大数
        public int max_cost;         // 最大コスト
        public string party_slot;    // 选択中のパーティー数
        public string honor_level;   // 会员の勲章レベル
        public int max_unit_count;   // 整备の最大所持数
        public int guild_id;         // 会员のギルドID
        public string guild_name;       // 会员のギルド名
        public int max_stamina;      // 最大スタミナ
        public string stamina_at;        // スタミナが回复し始めた时
        public long member_exp;           // 会员の経験值
        public string member_code;       // 会员コード
        public int max_armor_count;  // 防具の最大所持数
        public int max_weapon_count; // 武器の最大所持数
        public int max_accessory_count; // アクセサリの最大所持数
        public string timezone;          // タイムゾーンの初期设定
        public string pvp_at;

        /// <summary>
        /// 次のレベルに上がるために必要な累积会员经験値
        /// </summary>
        public long member_exp_for_next_level
        {
            get
            {
                // Example: if FORMULA gives 100 for level 3 and 250 for level 4, and member_exp is
                // 180 at level 3, this is 250. pre_member_exp_at is then 100,
                // current_member_exp_at is 150 and current_member_exp is 80.
                return FORMULA.culc_exp_member_from_level(this.member_level + 1);
            }
        }

        /// <summary>
        /// レベルが上がったときにもとの経験値から引くべき値
        /// </summary>
        public long pre_member_exp_at
        {
            get
            {
                return FORMULA.culc_exp_member_from_level(this.member_level);
            }
        }

        /// <summary>
        /// レベルアップに必要な経験値
        /// </summary>
        public long current_member_exp_at
        {
            get
            {
                // Both operands recompute member_level from member_exp, so the band width always
                // matches the current exp.
                return this.member_exp_for_next_level - this.pre_member_exp_at;
            }
        }

        /// <summary>
        /// レベルアップまで獲得した会员经験値
        /// </summary>
        public long current_member_exp
        {
            get
            {
                return this.member_exp - this.pre_member_exp_at;
            }
        }

        /// <summary>
        /// 会员レベル。会员の経験値から算出する
        /// </summary>
        public int member_level
        {
            get
            {
                // Level is never stored; it is recomputed from member_exp on every access.
                return FORMULA.culc_level_member_from_exp(member_exp);
            }
        }

        // 会员の称号
        public string honor_name
        {
            get
            {
                string honorName = string.Empty;

                // Returns empty when honor_level or CommData.HonorList is null; otherwise
                // int.Parse throws on a non-numeric level such as an empty string.
                if(honor_level != null
                    && CommData.HonorList != null)
                {
                    int honor_lv = int.Parse(honor_level);

                    honorName = DataMasterHonorList.GetDisplayName(honor_lv);
                }

                return honorName;
            }
        }

        [JsonIgnore] // 整备の所持数が最大かどうか
        public bool isUnitCapacityFull
        {
            get
            {             
                // Reaching the limit counts as full, so 100 units with max_unit_count 100 gives
                // true. JsonIgnore keeps this out of Newtonsoft output, so serializing does not
                // read CommData.UnitList.
                return CommData.UnitList.unitItems.Count >= this.max_unit_count;
            }
        }

        /// <summary>
        /// 現在のスタミナ
        /// </summary>
        public int current_stamina
        {
            get
            {
                // Computed from the regen start time and the cap on each read, so it changes over
                // time without any field being updated.
                return FORMULA.getCurrentSt(this.stamina_at, this.max_stamina);
            }
        }

        /// <summary>
        /// スタミナ1回復の日時
        /// </summary>
        public string current_stamina_at_one
        {
            get
            {
                return FORMULA.getCurrentStAtOne(this.stamina_at, this.max_stamina);
            }
        }
    }
}
