using System.Collections;

namespace Pelsaza.Battle
{
	/// <summary>
	/// 戦闘で攻撃・スキル発動を行う単位（パーティ、ユニット）
	/// </summary>
	public interface IBattleUnit
	{
		IEnumerator Attack(IBattleUnit[] targets);
		IEnumerator ProcSkill(IBattleUnit[] targets, EffectDataHandler effHandler = null);
	}
}
