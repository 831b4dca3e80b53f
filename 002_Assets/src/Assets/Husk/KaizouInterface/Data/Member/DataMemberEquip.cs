// 装備変更・保護設定後のユニット情報
[System.Serializable]
public class DataMemberEquip : LocalStorage<DataMemberEquip>
{
    public DataUnitList.DataUnitItem item;
}
