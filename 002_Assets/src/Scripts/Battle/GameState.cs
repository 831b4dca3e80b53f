namespace Pelsaza.Battle
{
    /// <summary>
    /// 今のシーンの状態（進行中の対戦）
    /// </summary>
    public class GameState
    {
        public static GameState currentState = new GameState();

        // 進行中の対戦（対戦中でなければ null）
        public PVPBattleManager battleManager;
    }
}
