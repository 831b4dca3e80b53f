namespace Summon
{
    /// <summary>
    /// 召喚画面で表示するパネル
    /// </summary>
    public enum SummonPanel
    {
        SelectType,
        Lottery,
        LineUp,
        Detail
    }
}
