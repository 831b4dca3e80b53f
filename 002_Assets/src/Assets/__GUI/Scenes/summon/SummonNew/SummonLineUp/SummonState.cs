namespace Summon
{
    /// <summary>
    /// 召喚の種類（IPガチャ / MIXガチャ）
    /// </summary>
    public enum SummonState
    {
        None,
        IP,
        MIX
    }
}
