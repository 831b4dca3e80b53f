using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public abstract partial class UnitView : MonoBehaviour
	{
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

		//****************** Battle Parameters ************************************
		//ダメージ表示間隔
		protected float damageDisplayInterval;
		//ダメージ表示中であるか
		private bool isDisplayingDamage = false;
		//前回攻撃を受けた方向
		private int lastDamageSide = 0;

		private List<DamageQueueData> damageDataQueue = new List<DamageQueueData>();

		//****************************** Unit GUI Parameter ***************************************

		public GameObject unitCard;
		public UILabel labelUnitId;


		//****************** Debug Parameters ************************************
		public UIEventListener debugEventListener;

		//*************************** Override methods *******************************************		
		void Awake()
		{
			UnityEngine.Random.seed = (int)(DateTime.Now.Ticks);
		}

		//****************** Public Methods ************************************
		public void SetUnitActive(bool active)
		{
			foreach(Transform t in transform){
				t.gameObject.SetActive(active);
			}
		}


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
					isDisplayingDamage = false;
					yield return StartCoroutine(RunDamageQueue());
				} else {
					isDisplayingDamage = false;
				}
			} else {
				yield break;
			}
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

	class DamageQueueData{
		public GameObject slot;
		public int damage;
		public string layer;
		public Vector3 startPosition;
		public bool isCritical;
		public DamageType damageType;
	}
}
