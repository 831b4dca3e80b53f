using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelsaza.Battle {
	/// <summary>
	/// フィーバー時のコンボ。お題の属性の並びと同じ位置に置いたユニットの数だけ攻撃力が上がり、
	/// 全員が揃えばHPも回復する
	/// </summary>
	public class ComboController : MonoBehaviour {
		// 揃えたユニット一体ごとの攻撃力の上がり幅
		private const float DamageBonusPerMatch = 0.1f;
		// 全員が揃った時の回復量（最大HPに対する割合）
		private const float FullComboHealBonus = 0.1f;

		public GameObject comboView;
		// お題の属性（スロット順）
		public ElementView[] comboElementViews;

		private List<int> comboElements = new List<int>();
		private PlayerUnitPartyView partyView;

		public void ResetComboBonus() {
			this.comboElements = new List<int>();
		}

		public void DisplayComboView(bool display) {
			this.comboView.SetActive(display);
		}

		// 生きているユニットの属性を並べ替えてお題を作る
		public IEnumerator RandomCombo(PlayerUnitPartyView playerPartyView) {
			this.partyView = playerPartyView;
			this.comboElements = new List<int>();
			foreach(UnitView unitView in playerPartyView.GetUnitViewBySlot()) {
				if(unitView.unitController == null || unitView.unitController.battleUnit.isDead) {
					continue;
				}
				this.comboElements.Insert(Random.Range(0, this.comboElements.Count + 1), unitView.unitController.battleUnit.elementType);
			}

			for(int i = 0; i < this.comboElementViews.Length; i++) {
				bool isUsed = i < this.comboElements.Count;
				this.comboElementViews[i].gameObject.SetActive(isUsed);
				if(isUsed) {
					this.comboElementViews[i].SetSprite(this.comboElements[i]);
				}
			}
			yield return new WaitForSeconds(0.5f);
		}

		// 今の並びでお題と揃っているユニットを数え、パーティのボーナスを決め直す
		public IEnumerator ComboCalculating(PlayerUnitPartyView playerPartyView) {
			this.partyView = playerPartyView;
			PlayerPartyController playerPartyController = (PlayerPartyController)playerPartyView.partyController;
			playerPartyController.ResetComboBonus();

			int aliveCount = 0;
			int matchCount = 0;
			List<UnitView> unitViews = playerPartyView.GetUnitViewBySlot();
			for(int i = 0; i < unitViews.Count; i++) {
				PlayerUnitView playerUnitView = unitViews[i] as PlayerUnitView;
				bool isMatched = false;
				if(playerUnitView.unitController != null && !playerUnitView.unitController.battleUnit.isDead) {
					aliveCount++;
					isMatched = i < this.comboElements.Count && playerUnitView.unitController.battleUnit.elementType == this.comboElements[i];
				}
				playerUnitView.comboMatchedEffect.SetActive(isMatched);
				if(isMatched) {
					matchCount++;
					playerPartyController.damageBonus.Add(1f + DamageBonusPerMatch * matchCount);
				}
			}

			if(matchCount > 0 && matchCount == aliveCount) {
				for(int i = 0; i < matchCount; i++) {
					playerPartyController.healBonus.Add(i == matchCount - 1 ? FullComboHealBonus : 0f);
				}
			}
			yield break;
		}

		public void CleanMatchedComboEffect() {
			if(this.partyView == null) {
				return;
			}
			foreach(UnitView unitView in this.partyView.unitViews) {
				(unitView as PlayerUnitView).comboMatchedEffect.SetActive(false);
			}
		}
	}
}
