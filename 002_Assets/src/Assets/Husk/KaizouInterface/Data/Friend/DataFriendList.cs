using System.Collections.Generic;

// フレンド一覧
[System.Serializable]
public class DataFriendList : LocalStorage<DataFriendList>
{
    public List<Friend> items;

    // フレンド
    [System.Serializable]
    public class Friend
    {
        public string member_id;            // 会員ID
        public string member_name;          // 会員名
        public string member_level;         // 会員レベル
        public string unit_id;              // リーダーユニットのユニットID
        public string unit_level;           // リーダーユニットのレベル
        public string last_active_at;       // 最終ログイン日時
        public string shop_type;            // ショップの種類
        public string shop_element_type;    // ショップの属性
    }
}
