using System.Collections.Generic;

// フレンド申請中の会員一覧
[System.Serializable]
public class DataFriendRequestingPersons : LocalStorage<DataFriendRequestingPersons>
{
    public List<Person> items;

    // 会員
    [System.Serializable]
    public class Person
    {
        public string member_id;            // 会員ID
        public string member_name;          // 会員名
        public string member_level;         // 会員レベル
        public string unit_id;              // リーダーユニットのユニットID
        public string unit_level;           // リーダーユニットのレベル
        public string shop_type;            // ショップの種類
        public string shop_element_type;    // ショップの属性
    }
}
