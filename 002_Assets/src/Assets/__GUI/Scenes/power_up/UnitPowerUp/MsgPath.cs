/// <summary>
/// メッセージ名
/// </summary>
public class MsgPath
{
    public class Scene
    {
        public const string TopCommonUIActive = "Scene.TopCommonUIActive";
    }
}
