namespace Summon
{
    /// <summary>
    /// ガチャの購入タイプ（1回 / 10連）
    /// </summary>
    public enum EnumPurchase
    {
        One,
        Pack
    }
}
