using UnityEngine;

namespace Pelsaza.Battle {

/// <summary>
/// フィーバー時のコンボ数とボーナスの表示
/// </summary>
public class ComboCountingView : MonoBehaviour {
	public UILabel labelDamageBonus;
	public UILabel labelHealBonus;
	public UITweener damageBonusTweener;
	public UITweener healBonusTweener;
	public NGUISpriteNumberGenerator countingNumber;

	public void SetCountingNumber(int count) {
		countingNumber.Generate(count.ToString());
	}
}

}
