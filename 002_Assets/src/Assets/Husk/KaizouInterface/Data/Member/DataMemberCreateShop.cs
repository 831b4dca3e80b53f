// 会員ショップ作成のレスポンス（ローカル保存用）
[System.Serializable]
public class DataMemberCreateShop : LocalStorage<DataMemberCreateShop>
{
}
