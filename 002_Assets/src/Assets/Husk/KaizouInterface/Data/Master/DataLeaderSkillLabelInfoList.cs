using System.Collections.Generic;

// リーダースキル表示用マスター
[System.Serializable]
public class DataLeaderSkillLabelInfoList : LocalStorage<DataLeaderSkillLabelInfoList>
{
    public Item item;

    [System.Serializable]
    public class Item
    {
        public Dictionary<string, DataLeaderSkillLabelInfo> info;     // リーダースキルコードをキーにしたスキル情報
    }

    // リーダースキル情報
    [System.Serializable]
    public class DataLeaderSkillLabelInfo
    {
        public string name;             // リーダースキル名
        public string description;      // リーダースキルの説明
    }
}
