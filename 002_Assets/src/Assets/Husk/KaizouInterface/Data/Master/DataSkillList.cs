using System.Collections.Generic;

// スキル表示用マスター
[System.Serializable]
public class DataSkillList : LocalStorage<DataSkillList>
{
    public Item item;

    [System.Serializable]
    public class Item
    {
        public Dictionary<string, DataSkillInfo> info;     // スキルコードをキーにしたスキル情報
    }

    // スキル情報
    [System.Serializable]
    public class DataSkillInfo
    {
        public string name;             // スキル名
        public string description;      // スキルの説明
        public string[] effect_codes;   // スキル効果のエフェクトコード
    }
}
