// 装備品購入のレスポンス（ローカル保存用）
[System.Serializable]
public class DataEqptWeaponBuy : LocalStorage<DataEqptWeaponBuy>
{
}
