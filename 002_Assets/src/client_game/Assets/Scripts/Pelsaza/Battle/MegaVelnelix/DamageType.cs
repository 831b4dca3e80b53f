namespace Pelsaza.Battle
{
	/// <summary>
	/// 属性相性によるダメージの種類
	/// </summary>
	public enum DamageType
	{
		// 等倍
		Normal,
		// 効果抜群（攻撃側の属性が有利）
		Strong,
		// 効果いまひとつ（防御側の属性が有利）
		Weak
	}
}
