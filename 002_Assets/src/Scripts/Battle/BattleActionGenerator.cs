using System.Collections;
using UnityEngine;

namespace Pelsaza.Battle
{
	/// <summary>
	/// 戦闘中の演出（攻撃の動き、エフェクト、ダメージ・回復の数字、HPバー）を作る
	/// </summary>
	public class BattleActionGenerator
	{
		// エフェクトのプレハブの置き場所（Resources）
		private const string EffectResourcePath = "Effects/";
		// エフェクトを消すまでの時間
		private const float EffectLifeTime = 1.5f;
		// 数字が浮かび上がる時間と高さ
		private const float TextFloatTime = 0.6f;
		private const float TextFloatHeight = 50f;

		private ObmeRioDispatcher actionDispatcher;

		public BattleActionGenerator(ObmeRioDispatcher dispatcher)
		{
			actionDispatcher = dispatcher;
		}

		// 味方が攻撃する動き（カードが前に出て戻る）。isReverse なら下向き
		public void PlayerAttackEffect(GameObject unitCard, bool isReverse)
		{
			Vector3 offset = new Vector3(0f, isReverse ? -40f : 40f, 0f);
			actionDispatcher.StartCoroutine(MoveAndBack(unitCard, offset, 0.1f));
		}

		// 敵が攻撃する動き（大きくなって戻る）
		public void EnemyAttackEffect(GameObject unitSprite, Vector3 scale)
		{
			actionDispatcher.StartCoroutine(ScaleAndBack(unitSprite, scale, 0.15f));
		}

		// 攻撃を受けて揺れ、赤く光る
		public void PunchedEffect(GameObject unitCard, SpriteRenderer unitSprite, Vector3 amount)
		{
			actionDispatcher.StartCoroutine(MoveAndBack(unitCard, amount * 10f, 0.05f));
			actionDispatcher.StartCoroutine(Flash(unitSprite, Color.red, 0.2f));
		}

		// 倒れた敵が消える
		public void EnemyDeadEffect(GameObject target)
		{
			ObmeRioNGUITweenAlphaParams fadeOut = new ObmeRioNGUITweenAlphaParams();
			fadeOut.action = "ObmeRioNGUITweenAlpha";
			fadeOut.from = 1f;
			fadeOut.to = 0f;
			fadeOut.duration = 0.3f;
			fadeOut.targets.Add(target);
			actionDispatcher.AddObmeRio(fadeOut);

			actionDispatcher.StartCoroutine(FadeOutSprites(target, 0.3f));
		}

		// エフェクトを出す。side が "enemy" なら左右を反転する
		public void GenerateEffect(GameObject target, string effectCode, string layer, string side = "")
		{
			if (string.IsNullOrEmpty(effectCode))
			{
				return;
			}
			GameObject prefab = Resources.Load(EffectResourcePath + effectCode) as GameObject;
			if (prefab == null)
			{
				Debug.LogWarning("Can not find effect: " + effectCode);
				return;
			}

			GameObject effect = NGUITools.AddChild(target, prefab);
			NGUITools.SetLayer(effect, LayerMask.NameToLayer(layer));
			if (side == "enemy")
			{
				Vector3 scale = effect.transform.localScale;
				effect.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
			}
			Object.Destroy(effect, EffectLifeTime);
		}

		// ダメージの数字（負の値は攻撃が外れた）
		public void DamageText(GameObject slot, int damage, string layer, Vector3 startPosition, bool isCritical, DamageType damageType)
		{
			string text = damage < 0 ? "MISS" : damage.ToString();
			Color color = Color.white;
			if (damageType == DamageType.Strong)
			{
				color = new Color(1f, 0.4f, 0.1f);
			}
			else if (damageType == DamageType.Weak)
			{
				color = new Color(0.6f, 0.6f, 0.6f);
			}

			UILabel label = CreateText(slot, text, color, layer, startPosition);
			if (isCritical)
			{
				label.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
			}
		}

		// 回復の数字
		public void HealText(GameObject slot, int healPoint, string layer, Vector3 startPosition)
		{
			CreateText(slot, "+" + healPoint, Color.green, layer, startPosition);
		}

		// HPバーを今のHPまで動かす
		public void HealthPointSliderBar(GameObject slider, int hp, int hpMax, bool isImmediately)
		{
			SliderHandler sliderHandler = slider.GetComponent<SliderHandler>();
			sliderHandler.smoothSliding = !isImmediately;
			sliderHandler.SetGoalValue(hp, hpMax);
		}

		private UILabel CreateText(GameObject slot, string text, Color color, string layer, Vector3 startPosition)
		{
			UILabel label = NGUITools.AddChild<UILabel>(slot);
			label.text = text;
			label.color = color;
			NGUITools.SetLayer(label.gameObject, LayerMask.NameToLayer(layer));
			label.transform.localPosition = startPosition;

			TweenPosition.Begin(label.gameObject, TextFloatTime, startPosition + new Vector3(0f, TextFloatHeight, 0f));
			Object.Destroy(label.gameObject, TextFloatTime + 0.4f);
			return label;
		}

		private IEnumerator MoveAndBack(GameObject target, Vector3 offset, float duration)
		{
			Vector3 origin = target.transform.localPosition;
			TweenPosition.Begin(target, duration, origin + offset);
			yield return new WaitForSeconds(duration);
			TweenPosition.Begin(target, duration, origin);
		}

		private IEnumerator ScaleAndBack(GameObject target, Vector3 scale, float duration)
		{
			Vector3 origin = target.transform.localScale;
			TweenScale.Begin(target, duration, scale);
			yield return new WaitForSeconds(duration);
			TweenScale.Begin(target, duration, origin);
		}

		private IEnumerator Flash(SpriteRenderer sprite, Color color, float duration)
		{
			Color origin = sprite.color;
			sprite.color = color;
			yield return new WaitForSeconds(duration);
			sprite.color = origin;
		}

		private IEnumerator FadeOutSprites(GameObject target, float duration)
		{
			SpriteRenderer[] sprites = target.GetComponentsInChildren<SpriteRenderer>();
			for (float time = 0f; time < duration; time += Time.deltaTime)
			{
				foreach (SpriteRenderer sprite in sprites)
				{
					Color color = sprite.color;
					color.a = 1f - time / duration;
					sprite.color = color;
				}
				yield return null;
			}
			target.SetActive(false);
		}
	}
}
