/*
 * Holds one unit's full record in dataItem: stats, equipped items, skills, leader skill, skin and
 * evolution data, stored through LocalStorage like the other data classes. Every scalar field is a
 * string that defaults to string.Empty, so a key missing from the JSON reads as empty rather than
 * null. Numbers such as cost, attack or rarity must therefore be parsed by callers before use.
 */
using UnityEngine;

using Newtonsoft.Json;

[System.Serializable]
public class DataMemberEquipResponse : LocalStorage<DataMemberEquipResponse>
{
    /// <summary>
    /// Single unit payload; it has no initializer, so it stays null until deserialized or assigned.
    /// </summary>
    public DataItem dataItem; //整备データ

    /// <summary>
    /// Flat mirror of the unit object: field names are the JSON keys Newtonsoft maps onto, so
    /// renaming a field stops it from being filled.
    /// </summary>
    [System.Serializable]
    public class DataItem
    {
        /// <summary>
        /// Each equipment slot appears twice: a *_code field for the item code and a member_*_id
        /// field for the member's equipment id.
        /// </summary>
        public string armor_code = string.Empty;//"":String装备防具的码
        public string unit_name = string.Empty;//"クリスマス":String整备名称
        public string creator_id = string.Empty;//"":string NULL
        public string creator_name = string.Empty;//"":string NULL
        public string cost = string.Empty; //"2":String整备コスト
        public string title_name = string.Empty;//"クリスマス":String整备の题名
        public string defense = string.Empty; //"6":String守备
        public string weapon_code = string.Empty; //"99000002":String装备武器の码
        public string member_armor_id = string.Empty; //"0":String整备に装备される防具の会员装备id
        public string skill_code = string.Empty;//"40004":String整备スキルの码
        public string has_evolution_support = string.Empty;//"0":string NULL
        public string max_hp = string.Empty; //"70":String最大HP
        public string unit_growth_type = string.Empty; //"1":String成长タイプ
        public string rarity = string.Empty; //"8":String レアリティ
        public string selling_price = string.Empty; //"0":String売却額
        public string skill_name = string.Empty; //"開嚢シンガー":String整备スキル名称
        public string element_type = string.Empty;//"13":String属性
        public string attack = string.Empty; //"6":string
        public string member_accessory_id = string.Empty;//"0":String整备に装备されるアクセサリの会员装备id
        public string on_protect = string.Empty; //"0":String守护中(0:off 1:on)
        public string unit_exp = string.Empty; //"0":String整备の経験值
        public string unit_level = string.Empty;//"1":String整备のレベル
        public string skill_description = string.Empty;//"ランダムで味方一体 【攻击の50%】ダメージ":String整备スキルの说明
        public string member_weapon_id = string.Empty;//"0":String整备に装备される武器の会员装备id
        public string member_id = string.Empty;//"":string NULL
        public string speed = string.Empty; //"50":String行动速度
        public string accessory_code = string.Empty;//"0":String装备アクセサリの码
        public string member_unit_id = string.Empty; //"8":String会员整备
        public string hp = string.Empty; //"5":String HP
        public string skill_level = string.Empty;//"1":String整备スキルのレベル
        public string unit_id = string.Empty;//"67":String整备の码
        public string skill_exp = string.Empty; //"0":String整备スキルの経験值
        public string skin_code = string.Empty;//"4":String整备のスキンの码
        public string leader_skill_code = string.Empty;//"80013":String整备リーダースキルの码

        /// <summary>
        /// Unlike the string fields this has no initializer, so it is null when the response
        /// carries no evolution key.
        /// </summary>
        public DataItemContent evolution;//進化情報

    }

    // 進化
    [System.Serializable]
    public class DataItemContent
    {
        public string evolution_to = string.Empty; // 进化先の整备ID

        // 进化条件
        public string[] requirement;
    }
}
