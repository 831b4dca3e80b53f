// ステップシート
[System.Serializable]
public class StepSheet
{
    public int event_stepsheet_id;      // ステップシートID
    public Sheet sheet;                 // シートの定義
    public int[][] my_sheet;            // 会員のシートの状態(1:開いたマス)

    // シートの定義
    [System.Serializable]
    public class Sheet
    {
        public int[][] rule;            // マスごとのルール
    }
}
