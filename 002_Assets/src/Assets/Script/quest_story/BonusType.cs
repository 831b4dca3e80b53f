/// <summary>
/// クエストのボーナスの種類（サーバの quest_stage_bonus_type の値）
/// </summary>
public enum BonusType
{
	NONE = 0,
	EXP = 1,		//経験値アップ
	MONEY = 2,		//コインアップ
	REWARD = 3,		//ドロップアップ
	STAMINA = 4,	//スタミナ消費ダウン
}
