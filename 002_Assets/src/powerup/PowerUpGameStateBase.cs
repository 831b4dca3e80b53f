/// <summary>
/// 合成ゲーム状態クラスの基底
/// </summary>
public abstract class PowerUpGameStateBase
{
    // 親のコントローラへの参照
    protected PowerUpController parentCtrl = null;

    /// <summary>
    /// 状態に入る
    /// </summary>
    public abstract void Entering();

    /// <summary>
    /// 状態に入った
    /// </summary>
    public abstract void Entered();

    /// <summary>
    /// 状態を離れる
    /// </summary>
    public abstract void Leaving();

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init( PowerUpController powerUpController)
    {
        // Must be called before Entering, Entered or Leaving, since subclasses use parentCtrl
        // without checking it. The factory does not call it.
        parentCtrl = powerUpController;
    }
}
