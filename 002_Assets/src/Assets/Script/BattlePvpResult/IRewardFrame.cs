namespace BattlePvpResult
{
	/// <summary>
	/// 報酬表示の中で一定時間かけて再生されるフレーム
	/// </summary>
	public interface IRewardFrame
	{
		void SetDuration(float duration);
		void Act();
	}
}
