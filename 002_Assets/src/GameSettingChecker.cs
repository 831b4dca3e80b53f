/// <summary>
/// True when the MemberMe level reaches Setting.PVP_REQUIRED_LEVEL.
/// </summary>
public class GameSettingChecker
{
    public static bool CheckPvpRequiredLevel()
    {
        return CommData.MemberMe.item.member_level >= Setting.PVP_REQUIRED_LEVEL;
    }
}
