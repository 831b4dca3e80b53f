/// <summary>
/// 結果表示状態
/// </summary>
public class PowerUpGameStateResult : PowerUpGameStateBase
{
    /// <summary>
    /// Only toggles the result display: shown on entry, hidden on leaving, with nothing done once
    /// entered.
    /// </summary>
    public override void Entering()
    {
        MessageManager.Send( "UnitPowerUp.DisplaySynthesizeResult", bool.TrueString );
    }
    
    public override void Entered()
    {
    }
    
    public override void Leaving()
    {
        MessageManager.Send( "UnitPowerUp.DisplaySynthesizeResult", bool.FalseString );
    }
}
