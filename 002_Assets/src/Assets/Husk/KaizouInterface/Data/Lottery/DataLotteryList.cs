using System.Collections.Generic;

// ガチャ一覧
[System.Serializable]
public class DataLotteryList : LocalStorage<DataLotteryList>
{
    public List<DataLottery> items;

    // ガチャ
    [System.Serializable]
    public class DataLottery
    {
        public int unit_lottery_box_id;         // ガチャBOXのID
        public string description;              // 説明
        public int exchange_item_type;          // 消費する通貨の種類(Constants.MoneyType)
        public int exchange_item_count;         // 1回に消費する数
        public int on_ad_banner;                // 広告バナーを出すか(1:出す)
        public StepSheet event_stepsheet;       // ステップシート
    }
}
