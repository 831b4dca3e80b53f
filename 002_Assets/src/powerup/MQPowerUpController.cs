/// <summary>
/// 下層スクリプトによるユニット合成画面のコントローラ
/// </summary>
public class MQPowerUpController : PowerUpController
{
}
