namespace Pelsaza.Battle
{
	/// <summary>
	/// ユニットに掛かっている効果（バフ・デバフ）。
	/// 発動タイミング（hook）ごとに数えられ、残りターンが尽きると外れる
	/// </summary>
	public class Buff
	{
		// 残りターン数
		public int turn;

		private EffectDataHandler effectHandler;
		private bool isApplied = false;

		public void SetEffectHandler(EffectDataHandler handler)
		{
			this.effectHandler = handler;
			this.turn = handler.effect.effectData.turn;
		}

		/// <summary>
		/// 効果を発動させて残りターンを一つ減らす。既に残りターンが無ければ効果を外す。
		/// HPへの効果と重ね掛けする効果は数えるたびに、それ以外は最初の一回だけ発動する
		/// </summary>
		public void Count(bool isForceRemove)
		{
			if (isForceRemove || this.turn <= 0)
			{
				Remove();
				return;
			}

			EffectData effectData = this.effectHandler.effect.effectData;
			if (!this.isApplied || effectData.to_field == "hp" || effectData.is_stack == 1)
			{
				this.effectHandler.Run();
				this.isApplied = true;
			}
			this.turn--;
		}

		/// <summary>
		/// 残りターンが尽きていれば効果を外す
		/// </summary>
		public void ClearTurnOverBuff()
		{
			if (this.turn <= 0)
			{
				Remove();
			}
		}

		private void Remove()
		{
			this.effectHandler.target.battleUnit.RemoveEffectValue(this.effectHandler.effect.effect_group_id);
			// 耐性は防ぐ効果のグループで持っているので、そのグループで外す
			EffectData effectData = this.effectHandler.effect.effectData;
			var attrValues = this.effectHandler.target.battleUnit.additionalAttrValues;
			if (effectData.to_field == "resistances" && attrValues.ContainsKey(Effect.EffectType.Skill) && attrValues[Effect.EffectType.Skill].ContainsKey("resistances"))
			{
				attrValues[Effect.EffectType.Skill]["resistances"].Remove(effectData.effect_group);
			}
		}
	}
}
