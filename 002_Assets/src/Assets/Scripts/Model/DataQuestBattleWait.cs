using UnityEngine;

/// <summary>
/// All waits are in seconds. Instance is built once with the defaults below, and a separate new
/// DataQuestBattleWait() gets its own copy, so changes must go through Instance to reach code that
/// reads it. The 0.01 values are pauses of a hundredth of a second. A successful combo waits
/// combo_success_pre 0.2 plus combo_success_after 1.0, so 1.2 seconds.
/// </summary>
[System.Serializable]
public class DataQuestBattleWait : LocalStorage<DataQuestBattleWait>
{
	// ここの数値はすべて「秒」です
	// アニメーションプロセスの実行間隔です

	public static readonly DataQuestBattleWait Instance = new DataQuestBattleWait();

	/// <summary>
	/// バトル開始からバトルスキップ前実行
	/// </summary>
	public float show_start_wait 						= 0.1f;
	/// <summary>
	/// リーダースキル初期化実行
	/// </summary>
	public float init_leader_skill_after 				= 0.3f;
	/// <summary>
	/// フレンドスキル初期化実行
	/// </summary>
	public float init_supporter_skill_after 			= 0.3f;
	/// <summary>
	/// ステートエフェクト実行
	/// </summary>
	public float send_effect_to_party_member			= 0.2f;
	/// <summary>
	/// コンボ成功実行（実際に成功した場合のみ）
	/// </summary>
	public float combo_success_pre						= 0.2f;
	/// <summary>
	/// コンボ成功の待ち時間（実際に成功した場合のみ）
	/// </summary>
	public float combo_success_after					= 1.0f;
	/// <summary>
	/// 残りターン数ワーニングの実行（残りターン数が2以下の場合のみ）
	/// </summary>
	public float warning_sound_after					= 1.5f;
	/// <summary>
	/// ターン開始エフェクト実行
	/// </summary>
	public float turn_start_wait						= 0.7f;
	/// <summary>
	/// ターンが変わる演出（実施の直前に実行、発生しない「empty」も含む）
	/// </summary>
	public float turn_pre_nextturn						= 0.5f;
	/// <summary>
	/// ターンが変わる前の演出（実施の直後に実行、発生しない「empty」も含む）
	/// </summary>
	public float turn_after_nextturn					= 1.5f;
	/// <summary>
	/// パーティー行動前実行
	/// </summary>
	public float party_combo_pre						= 0.5f;
	/// <summary>
	/// パーティー行動演出後実行
	/// </summary>
	public float party_action_after						= 0.01f;
	/// <summary>
	/// パーティースキル演出後実行
	/// </summary>
	public float party_skill_after						= 0.1f;
	/// <summary>
	/// パーティー行動全体終了（ターン経過終了）
	/// </summary>
	public float party_member_action_end				= 0.1f;
	/// <summary>
	/// パーティー一行動終了
	/// </summary>
	public float party_trun_after						= 0.5f;
	/// <summary>
	/// 敵ターゲットエフェクト演出時間
	/// </summary>
	public float enemy_target_after						= 2.5f;
	/// <summary>
	/// 敵行動演出後実行
	/// </summary>
	public float enemy_action_after						= 0.01f;
	/// <summary>
	/// 敵スキル演出後実行
	/// </summary>
	public float enemy_skill_after						= 0.01f;
	/// <summary>
	/// 敵行動8じゅアン終了
	/// </summary>
	public float enemy_member_action_end				= 0.5f;
	/// <summary>
	/// スキル効果終了（addEffectが存在しない場合）
	/// </summary>
	public float send_skill_effect_after				= 0.3f;
	/// <summary>
	/// スキル効果終了（addEffectが存在する場合）
	/// </summary>
	public float send_skill_addeffect_after				= 0.3f;
	/// <summary>
	/// 敵が死亡のターンの場合、バトルロス実施前実行（死亡判定がItem.result.is_wonではなくTurnサーバ情報のresultです）
	/// </summary>
	public float enemy_dead_pre							= 0.8f;
	/// <summary>
	/// ターン終了時にヌルだったら
	/// </summary>
	public float end_after								= 2.5f;
	/// <summary>
	/// バトル勝利実行
	/// </summary>
	public float end_clear_pre							= 2.5f;
	/// <summary>
	/// バトル勝利終了
	/// </summary>
	public float end_clear								= 6f;
	/// <summary>
	/// バトルロスト実行
	/// </summary>
	public float end_lose_pre							= 1f;
	/// <summary>
	/// BattleLose緯度利
	/// </summary>
	public float end_lose								= 4.5f;
	/// <summary>
	/// バトル勝利リザルトシーン遷移前の実行
	/// </summary>
	public float end_win_pre							= 1f;
	/// <summary>
	/// 報酬演出実行
	/// </summary>
	public float end_reward								= 2f;
	
}
