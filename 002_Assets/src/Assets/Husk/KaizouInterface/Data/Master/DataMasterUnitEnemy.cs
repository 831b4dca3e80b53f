// 敵ユニットのマスタ一覧
[System.Serializable]
public class DataMasterUnitEnemy : DataMasterUnits<DataMasterUnitEnemy>
{
}
