// 味方ユニットのマスタ一覧
[System.Serializable]
public class DataMasterUnitFriendly : DataMasterUnits<DataMasterUnitFriendly>
{
}
