/// <summary>
/// UnitList のメッセージ名
/// </summary>
public class MsgPathUnitList
{
    public const string SummonLineUp = "UnitList.SummonLineUp";
    public const string SummonLineUpDisplayProfile = "UnitList.SummonLineUpDisplayProfile";
}
