namespace Summon
{
    /// <summary>
    /// 左右の移動方向・押下可能な矢印
    /// </summary>
    public enum EnumDirection
    {
        None,
        Left,
        Right,
        Both
    }
}
