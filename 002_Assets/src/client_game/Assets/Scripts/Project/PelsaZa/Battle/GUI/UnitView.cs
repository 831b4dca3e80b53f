/*
 * Base view for one unit. It holds the sprite, health bar, damage display and effect references,
 * and plays the feedback for being hit. Damage numbers go into a queue and are shown one at a
 * time, damageDisplayInterval apart, with hit or swing sounds. Subclasses implement the attack,
 * skill cut scene, heal, death, health bar and status animations that UnitController waits on.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public abstract partial class UnitView : MonoBehaviour
	{
		/// <summary>
		/// Parsed from the parent object's name, just as UnitController.GetUnitSlotNum does.
		/// </summary>
		public int slot
		{
			get {
				return int.Parse(transform.parent.name);
			}
		}
		//**************************  parameters ***********************************************
		public BattleSpriteBundleLoader unitSpriteLoader;
		public ElementView elementView;
		public StatusfView statusView;

		public GameObject emptySlot;
		public GameObject imageBackground;

		[HideInInspector]public UnitController unitController;

		public SpriteRenderer unitSprite;
		public SliderHandler healthBarHandler;
		//状態異常などで受けたダメージの表示
		public DamageValueView damageValueView;
		//攻撃を受けた時のエフェクトとダメージの表示
		public ActionView actionView;

		//****************** Battle Parameters ************************************
		//ダメージ表示間隔
		protected float damageDisplayInterval;
		//ダメージ表示中であるか
		private bool isDisplayingDamage = false;
		//前回攻撃を受けた方向
		private int lastDamageSide = 0;

		/// <summary>
		/// First-in, first-out list of pending damage numbers, emptied by RunDamageQueue.
		/// </summary>
		private List<DamageQueueData> damageDataQueue = new List<DamageQueueData>();
		//最後に受けたダメージの種類
		public DamageType damageType;

		//****************************** Unit GUI Parameter ***************************************

		public GameObject unitCard;
		public UILabel labelUnitId;


		//****************** Debug Parameters ************************************
		public UIEventListener debugEventListener;

		//*************************** Override methods *******************************************		
		void Awake()
		{
			// Every UnitView's Awake reseeds Unity's shared random generator from the clock. The
			// cast keeps only the low 32 bits of Ticks. This also affects the random skill turns
			// in UnitController.
			UnityEngine.Random.seed = (int)(DateTime.Now.Ticks);
		}

		//****************** Public Methods ************************************
		public void SetUnitActive(bool active)
		{
			// Only the children are toggled, and the unit object itself stays active.
			foreach(Transform t in transform){
				t.gameObject.SetActive(active);
			}
		}


		/// <summary>
		/// The flag lets only one runner work at a time. A call made while one is running exits at
		/// once, and its entry is shown by the running one. Positive damage plays a hit sound, the
		/// critical variant if critical, and the punch effect. Values -1, -2 and -3 play a swing
		/// sound. Any non-zero value shows a number, and 0 shows nothing.
		/// </summary>
		public IEnumerator RunDamageQueue(){
			if(!isDisplayingDamage){
				isDisplayingDamage = true;
				DamageQueueData damageData = ListExtensions.Shift(damageDataQueue);
				if(damageData.damage > 0){
					// Play sound effect
					string soundName;
					if(damageData.isCritical) {
						soundName = "bt_hit2";
					} else {
						soundName = "bt_hit";
					}
					AudioCenter.player.PlaySE(soundName);
					// Play jumping effect
					unitController.partyController.actionGenerator.PunchedEffect(unitCard, unitSprite, new Vector3(1f, 1f, 1f));
				} else if(damageData.damage == -1 || damageData.damage == -2 || damageData.damage == -3){
					MQAudioPlayer.instance.PlaySE("bt_swing");
				}
				if(damageData.damage != 0){
					unitController.partyController.actionGenerator.DamageText(damageData.slot, damageData.damage, 
																		      damageData.layer, 
																		      damageData.startPosition, 
																			  damageData.isCritical,
																			  damageData.damageType);
				}
				yield return new WaitForSeconds(damageDisplayInterval);
				if(damageDataQueue.Count > 0){
					// The flag is cleared before the nested call so that call passes the check and
					// shows the next entry.
					isDisplayingDamage = false;
					yield return StartCoroutine(RunDamageQueue());
				} else {
					isDisplayingDamage = false;
				}
			} else {
				yield break;
			}
		}

		//ダメージ表示を順番待ちに加える
		public void AddDamageNumberQueue(GameObject slot, int damage, string layer, Vector3 startPosition, bool isCritical, DamageType damageType)
		{
			DamageQueueData damageData = new DamageQueueData();
			damageData.slot = slot;
			damageData.damage = damage;
			damageData.layer = layer;
			damageData.startPosition = startPosition;
			damageData.isCritical = isCritical;
			damageData.damageType = damageType;
			damageDataQueue.Add(damageData);

			StartCoroutine(RunDamageQueue());
		}

		//攻撃を受けた演出（命中エフェクトとダメージ表示）
		public IEnumerator PunchedAction(string effectCode, int damage, DamageType damageType, bool isCritical, float delay)
		{
			if(delay > 0f){
				yield return new WaitForSeconds(delay);
			}
			this.damageType = damageType;

			bool isPlayer = this is PlayerUnitView;
			string layer = isPlayer ? "effect_on_player" : "effect_on_enemy";
			GameObject slotObject = transform.parent.gameObject;
			GameObject effectSlot = slotObject;
			// Effect codes starting with "EP" play at the party-wide effect position instead of
			// the unit's slot.
			if(!string.IsNullOrEmpty(effectCode) && effectCode.StartsWith("EP")){
				effectSlot = unitController.partyController.partyView.partyEffectPosition;
			}

			// No hit effect is shown for damage of 0 or less, but the number is still queued.
			if(damage > 0 && !string.IsNullOrEmpty(effectCode)){
				unitController.partyController.actionGenerator.GenerateEffect(effectSlot, effectCode, layer, string.Empty);
			}
			yield return new WaitForSeconds(0.1f);
			// Numbers start 150 units above player slots and 50 above enemy slots.
			AddDamageNumberQueue(slotObject, damage, layer, isPlayer ? new Vector3(0f, 150f, 0f) : new Vector3(0f, 50f, 0f), isCritical, damageType);
			yield return new WaitForSeconds(0.1f);
		}

		//スキル効果を発動する演出
		public IEnumerator CastAction()
		{
			// Casting reuses the attack animation.
			yield return StartCoroutine(AttackAction());
		}

		//****************** ActionSwitcher Public Method 関数 ************************************
		public abstract IEnumerator AttackAction();
		public abstract IEnumerator SkillCutSceneAction();
		public abstract IEnumerator HealedAction(string skillCode, int healPoint);
		public abstract void SetReadyForSkillProc(bool isReady);
		public abstract IEnumerator DeadAction();
		public abstract IEnumerator HealthBarAction(int hp, int hpMax);
		public abstract void StatusEffectedAction(string effectCode);
	}

	/// <summary>
	/// One queued damage number with the data DamageText needs to draw it.
	/// </summary>
	class DamageQueueData{
		public GameObject slot;
		public int damage;
		public string layer;
		public Vector3 startPosition;
		public bool isCritical;
		public DamageType damageType;
	}
}
