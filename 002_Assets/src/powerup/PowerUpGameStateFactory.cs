/// <summary>
/// ゲームの各状態クラスを生成するファクトリクラス
/// </summary>
public class PowerUpGameStateFactory
{
    /// <summary>
    /// 合成クラスを生成する
    /// </summary>
    public static PowerUpGameStateBase Generate( PowerUpController.State state )
    {
        // Each call returns a new state object whose parentCtrl stays null until Init is called; a
        // state not listed below yields null.
        switch ( state )
        {
        case PowerUpController.State.UnitList:
            return new PowerUpGameStateUnitList();

        case PowerUpController.State.Detail:
            return new PowerUpGameStateDetail();
            
        case PowerUpController.State.Anim:
            return new PowerUpGameStateAnim();

        case PowerUpController.State.Result:
            return new PowerUpGameStateResult();
        }
        return null;
    }
}
