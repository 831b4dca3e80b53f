/*
 * Holds the server's mission-start payload in item, together with client values carried across the
 * battles of one mission. Those values are the chosen party, the current battle index and turn,
 * diamonds used, a tutorial flag and the request parameters. EnemyPatterns describes each enemy
 * unit, whether it has a reward, what that reward is, and its attack-count probabilities.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json;
using Velnelix.ServerResponse;
using Velnelix.RequestParameter.QuestStory;

[System.Serializable]
public class DataMissionStart : LocalStorage<DataMissionStart>
{
	public Item item;

    public DataSupporters.Supporter supporter;   // サポートしてくれた人

    // バトル間の引き継ぎのための设定
    public int Party_Slot;
    public string Party_Name;
    public int BattleCurrentIndex;
    public int BattleCurrentTurn; // バトルの「何ターン目」という指定用
    public int UseDiamondCount;   // ステージ开始时にダイヤがどれだけ使用されてるか

    public bool isTutorial;     // チュートリアルかどうかを判定するフラグ

    public ParamMissionStart paramMissionStart;

    [System.Serializable]
    public class Item
    {
        public long member_quest_mission_battle_log_id;
        public long member_event_quest_mission_battle_log_id;
        public string stamina_at;
        public int battle_count;
        public int background_id;
        public string background_code;
        public string mission_name;

        /// <summary>
        /// List fields start empty, so they are empty rather than null when the JSON omits their
        /// key.
        /// </summary>
        public List<List<EnemyPatterns>> enemy_patterns = new List<List<EnemyPatterns>>(); // 敌パターン

        public int reward_money;  // 获得お金
        public int reward_user_exp; // 获得経験値

        public List<DataUnitBase> units = new List<DataUnitBase>(); // 使用整备

        public DataUnitBase supporter_unit = new DataUnitBase(); // サポーター整备
    }
}

[System.Serializable]
public class EnemyPatterns
{
    public DataUnitBase unit; // 敌整备

    public int has_reward;  // 报酬持ちかどうか

    public BattleReward reward; // 报酬の中身
    
    public int skill_additional_turn;

    // 攻击パターン
    public Dictionary<string, string> attack_times_probability = new Dictionary<string, string>();

    [System.Serializable]
    public class BattleReward
    {
        public string prisoner_room_code;
        public int rarity; // レアリティ
        public int element_type;
        public string name;
        public string unit_id;
    }
}
