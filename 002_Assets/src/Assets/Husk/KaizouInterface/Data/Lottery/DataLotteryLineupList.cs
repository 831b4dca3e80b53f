using System.Collections.Generic;

// ガチャのラインナップ
[System.Serializable]
public class DataLotteryLineupList : LocalStorage<DataLotteryLineupList>
{
    public List<DataLotteryLineup> items;

    // ラインナップのユニット
    [System.Serializable]
    public class DataLotteryLineup
    {
        public int unit_id;     // ユニットID
        public int rarity;      // レアリティ
    }
}
