using System.Collections.Generic;

// フレンド承認待ちの会員一覧
[System.Serializable]
public class DataFriendWaitingPersons : LocalStorage<DataFriendWaitingPersons>
{
    public List<FriendWaitingPersonData> items;

    // 承認待ちの会員
    [System.Serializable]
    public class FriendWaitingPersonData : DataFriendRequestingPersons.Person
    {
    }
}
