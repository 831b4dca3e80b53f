// ガチャで引いたユニットとステップシートの状態
[System.Serializable]
public class DataEventStepSheet
{
    public string unit_id;              // ユニットID
    public string member_unit_id;       // 会員ユニットID
    public string skill_code;           // スキルコード
    public string leader_skill_code;    // リーダースキルコード
    public int unit_growth_type;        // 成長タイプ
    public StepSheet stepsheet_item;    // ステップシート
}
