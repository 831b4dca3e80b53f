/// <summary>
/// バトルの計算式
/// </summary>
public static class Formula
{
	/// <summary>
	/// 通常攻撃で溜まるフィーバーゲージの量.
	/// 攻撃側の属性が相手の属性に有利なら2倍になる.
	/// </summary>
	/// <param name="attackerElementType">攻撃側の属性.</param>
	/// <param name="targetElementType">攻撃された側の属性.</param>
	public static int GetFeverEnergy(int attackerElementType, int targetElementType)
	{
		int energy = 1;
		if (DataElement.getAttackBounusPoint(attackerElementType, targetElementType) > 0)
		{
			energy *= 2;
		}
		return energy;
	}
}
