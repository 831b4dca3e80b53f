using System.Collections.Generic;

// フレンドからの贈り物一覧
[System.Serializable]
public class DataFriendGiftList : LocalStorage<DataFriendGiftList>
{
    public List<DataFriendGift> items;

    // 贈り物
    [System.Serializable]
    public class DataFriendGift
    {
        public string member_id;            // 贈り主の会員ID
        public string member_name;          // 贈り主の会員名
        public string member_level;         // 贈り主の会員レベル
        public string unit_id;              // 贈り主のリーダーユニットのユニットID
        public string friend_gift_type;     // 贈り物の種類(1:FP)
        public string coin;                 // FP
        public string gift_received_at;     // 訪れた日時
        public string expire_at;            // 受取期限
    }
}
