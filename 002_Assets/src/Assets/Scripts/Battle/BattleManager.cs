/*
 * Runs a battle through a string-keyed state machine whose registered transitions each carry a
 * handler. Awake loads the mission start data, resets the static counters and subscribes to two
 * messages. Start registers the transitions and enters PrepareFirstEnemyWave. From there the first
 * wave's bundles are downloaded, the scene is built, and the flow waits in ReadyForBattleStart; a
 * fight either returns through TurnEnd or goes to RoundEnd, which loads the next wave or shows
 * victory. Public static fields are written here so other code can read them without a reference;
 * isFeverMode is set in StartPlayCombo and cleared after the fever fight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelsaza.Battle {
	public class BattleManager : MonoBehaviour {
        /// <summary>
        /// Each member's ToString name is the key used by the state machine, so renaming a member
        /// changes the key that registered transitions and StateCheck compare against.
        /// </summary>
        public enum BattleState {
            Idle,
            PrepareFirstEnemyWave,
            InitSceneObjects,
            ReadyForBattleStart,
            ComboCountdown,
            BattleStart,
            TurnEnd,
            RoundEnd,
        }

        /// <summary>
        /// Listeners for this message call ChangeState with an ObjectMessage whose obj is a
        /// BattleState.
        /// </summary>
        public const string MSG_ChangeState = "BattleManager.ChangeState";
        public const string MSG_ComboCalculating = "BattleManager.ComboCalculating";

        public BackgroundController backgroundController;
		public PlayerPartyController playerPartyController;
		public EnemyPartyController enemyPartyController;
		public EnemyWaveController enemyWaveController;
		public ComboController comboController;
		public CountdownController countdownController;
		public FightController fightController;
		public ObmeRioDispatcher actionDispatcher;
		public BattleSystemUIController systemUIController;
		public SkillQueueController skillQueueController;
		
		/// <summary>
		/// Copied from the mission data in Awake; static so it can be read without a reference to
		/// this manager.
		/// </summary>
		public static long	logId = 0;
		public static long	eventLogId;
        /// <summary>
        /// Reset to 0 in Awake and written to CommData.MissionStart.UseDiamondCount in OnDestroy
        /// when that object exists.
        /// </summary>
        public static int diamondUsedCount = 0;
        private DataMissionStart dataMissionStart;

        private VelnelixStateMachine battleStateMachine = new VelnelixStateMachine();

		/// <summary>
		/// Set at the start of the combo phase, read twice in BattleStart and cleared there only
		/// after FeverFight finishes.
		/// </summary>
		public static bool isFeverMode = false;
		public static bool isInBattle = false;

		/// <summary>
		/// Seconds handed to the countdown once the combo has been calculated.
		/// </summary>
		public float feverTimeout = 9F;

        private void Awake() {
			// After the tutorial, the shared mission data is used, or the default local JSON if it
			// is null; during the tutorial, a fixed local file is always loaded.
			if(VELNELIX.GAME.isFinishedTutorial){
				dataMissionStart = CommData.MissionStart;	
				if(dataMissionStart == null){
					dataMissionStart = LocalStorage<DataMissionStart>.LoadFromJson();					
				}
			}else{
				dataMissionStart = LocalStorage<DataMissionStart>.LoadFromJson("tutorial_mission");
			}
			
			// dataMissionStart must be non-null here, because its item fields are read without a
			// check.
			logId = dataMissionStart.item.member_quest_mission_battle_log_id;
            eventLogId = dataMissionStart.item.member_event_quest_mission_battle_log_id;
            diamondUsedCount = 0;
            isFeverMode = false;

            // Wave data is set during Awake, so it is in place before Start reads currentWaveIndex
            // in InitBattleStates.
            this.enemyWaveController.SetEnemyWaveData(this.dataMissionStart.item.enemy_patterns);

            // The third argument names the method on this object to call, so it must match
            // ChangeState and ComboCalculating as declared below.
            MessageManager.Instance.RegisterListener(new Listener(BattleManager.MSG_ChangeState, this.gameObject, "ChangeState"));
            MessageManager.Instance.RegisterListener(new Listener(BattleManager.MSG_ComboCalculating, this.gameObject, "ComboCalculating"));

            // Shows the connecting dialog while the battle loads; OnDestroy sends "false" to hide
            // it.
            MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
        }

        private void OnDestroy() {
			if (CommData.MissionStart != null) {
				CommData.MissionStart.UseDiamondCount = diamondUsedCount;	
			}
			Time.timeScale = 1F;

            MessageManager.Instance.RemoveListener(BattleManager.MSG_ChangeState, this.gameObject);
            MessageManager.Instance.RemoveListener(BattleManager.MSG_ComboCalculating, this.gameObject);

            MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
		}

		// Use this for initialization
		private void Start () {
			// Transitions must be registered before the first ChangeState call below can take one.
			this.InitBattleStates();

			// Each party gets its own generator, but both feed the same dispatcher.
			this.playerPartyController.actionGenerator = new BattleActionGenerator(this.actionDispatcher);
			this.enemyPartyController.actionGenerator = new BattleActionGenerator(this.actionDispatcher);

			this.fightController.AddFightParty(this.playerPartyController);
			this.fightController.AddFightParty(this.enemyPartyController);

            this.ChangeState(BattleState.PrepareFirstEnemyWave);

		}

        private void InitBattleStates() {
            // This index is read once and captured by the handlers below, so the first-wave
            // handlers use it as it stood at Start; if it is 0, both use enemy_patterns[0].
            int currentEnemyWaveIndex = this.enemyWaveController.currentWaveIndex;

            // Sets the starting state, from which the first registered transition leaves.
            this.ChangeState(BattleState.Idle);

            // Only the download request is sent here; its callback moves on twice, through
            // InitSceneObjects to ReadyForBattleStart, once the enemy bundles are loaded.
            this.AddBattleState(BattleState.Idle, BattleState.PrepareFirstEnemyWave, () => {
                MessageManager.Instance.SendToListeners(new ObjectMessage(BattlePreparer.MSG_DownloadEnemyBundles,
                                                                          this.dataMissionStart.item.enemy_patterns[currentEnemyWaveIndex],
                                                                          new Message.Callback(() => {
                    this.ChangeState(BattleState.InitSceneObjects);
                    this.ChangeState(BattleState.ReadyForBattleStart);
                })));
            });

            this.AddBattleState(BattleState.PrepareFirstEnemyWave, BattleState.InitSceneObjects, () => {
                // The background and wave banner coroutines are started without waiting, so the
                // parties are set up in the same frame.
                this.StartCoroutine(this.backgroundController.SetBackground(this.dataMissionStart.paramMissionStart));
                this.StartCoroutine(this.enemyWaveController.DisplayEnemyWave(1));

                this.enemyPartyController.InitPartyUnits(this.dataMissionStart.item.enemy_patterns[currentEnemyWaveIndex]);
                this.enemyPartyController.DeployPartyView(true);

                this.playerPartyController.InitPartyUnits(this.dataMissionStart.item.units);
                this.playerPartyController.AddSupporter(this.dataMissionStart);
                this.playerPartyController.DeployPartyView(true);

                // Starts loading the following wave's bundles while the player fights the current
                // one.
                this.enemyWaveController.PreDownloadNextWaveBunld();
            });

            this.AddBattleState(BattleState.InitSceneObjects, BattleState.ReadyForBattleStart, () => {
                this.RandomEnemyTargets();

                this.countdownController.DisplayFightButton(true);
                this.playerPartyController.CheckFever();
            });

            // ReadyForBattleStart has two exits: this combo path, and the direct fight below;
            // which is taken depends on the state sent via MSG_ChangeState.
            this.AddBattleState(BattleState.ReadyForBattleStart, BattleState.ComboCountdown, () => {
                this.StartCoroutine(this.StartPlayCombo());
            });

            this.AddBattleState(BattleState.ReadyForBattleStart, BattleState.BattleStart, () => {
				// A timeScale of 0 means play is paused, so the speed chosen on the speed button
				// is restored before fighting.
				if(Time.timeScale == 0f){
					Time.timeScale = ButtonChangeBattleSpeed.GetCurrentSpeed();
				}

				isInBattle = true;				
                this.playerPartyController.CheckFever();
                this.StartCoroutine(this.BattleStart());
            });

            this.AddBattleState(BattleState.ComboCountdown, BattleState.BattleStart, () => {
                isInBattle = true;
                this.StartCoroutine(this.BattleStart());
            });

            // Prepares the next turn here (targets, fight button, fever, combo bonus reset) and
            // then moves straight on to ReadyForBattleStart.
            this.AddBattleState(BattleState.BattleStart, BattleState.TurnEnd, () => {
                isInBattle = false;

                this.RandomEnemyTargets();

                this.countdownController.DisplayFightButton(true);
                this.playerPartyController.CheckFever();
                this.playerPartyController.ResetComboBonus();

                this.ChangeState(BattleState.ReadyForBattleStart);
            });

            // NextEnemyWave later moves to ReadyForBattleStart or, after the last wave, shows
            // victory instead.
            this.AddBattleState(BattleState.BattleStart, BattleState.RoundEnd, () => {
                isInBattle = false;

                this.playerPartyController.ResetComboBonus();

                this.StartCoroutine(this.NextEnemyWave());
            });

            this.AddBattleState(BattleState.RoundEnd, BattleState.ReadyForBattleStart, () => {
                this.RandomEnemyTargets();
                this.playerPartyController.CheckFever();
                this.countdownController.DisplayFightButton(true);
            });

        }

        /// <summary>
        /// Converts both enum values to their string keys for the machine.
        /// </summary>
        private void AddBattleState(BattleState state, BattleState nextState, VelnelixStateMachine.StateHandler stateHandler) {
            this.battleStateMachine.AddState(state.ToString(), nextState.ToString(), stateHandler);
        }

        /// <summary>
        /// Entry point for MSG_ChangeState; msg.obj must be a boxed BattleState, or the cast
        /// throws.
        /// </summary>
        private void ChangeState(ObjectMessage m) {
            this.ChangeState((BattleState)m.obj);
        }

        private void ChangeState(BattleState state) {
            this.battleStateMachine.ChangeState(state.ToString());
        }

        /// <summary>
        /// During the tutorial, enemy targets are not randomised and combo drag and drop is not
        /// enabled here.
        /// </summary>
        private void RandomEnemyTargets() {
			if (!VELNELIX.GAME.isFinishedTutorial) {
				return;
			}

            this.enemyPartyController.RandomAttackTarget(this.playerPartyController);

            this.StartCoroutine(this.playerPartyController.SetComboDragDropEnable(true));
        }

        /// <summary>
        /// Order: reset bonuses and hide the fight button, wait 1.5 scaled seconds, switch to fever
        /// mode, run the random combo, then calculate it and only then start the countdown.
        /// </summary>
        private IEnumerator StartPlayCombo() {
			if (!VELNELIX.GAME.isFinishedTutorial) {
				MessageManager.Instance.SendToListeners(new ObjectMessage(TutorialManager.MSG_RunStep, TutorialManager.TutorialSteps.Turn_3_Step_3));	
			}

            this.comboController.ResetComboBonus();
            this.countdownController.DisplayFightButton(false);
            this.playerPartyController.RevivePartyDeadUnits(false);
            
            yield return new WaitForSeconds(1.5f);

            isFeverMode = true;
            this.playerPartyController.fever = 0;
            this.playerPartyController.ResetComboBonus();

			comboController.DisplayComboView(true);
            ((PlayerUnitPartyView)playerPartyController.partyView).RotateToElement();

            yield return this.StartCoroutine(this.comboController.RandomCombo((PlayerUnitPartyView)this.playerPartyController.partyView));
            // The time-up handler is attached only when none is set, so repeated combo phases do
            // not add further handlers.
            if(this.countdownController.countdownView.timer.OnTimeUp == null) {
                this.countdownController.countdownView.timer.OnTimeUp = () => {
                    this.StartCoroutine(this.ComboTimeout());
                };
            }
            // Calculated once with no message before the timer starts; the MSG_ComboCalculating
            // listener uses the same method.
            yield return this.StartCoroutine(this.ComboCalculating(null));
            
            this.countdownController.countdownView.Countdown(this.feverTimeout);
        }

        /// <summary>
        /// Drag and drop is disabled and waited for before the countdown is told the combo is over.
        /// </summary>
        private IEnumerator ComboTimeout() {
            yield return this.StartCoroutine(this.playerPartyController.SetComboDragDropEnable(false));
            this.countdownController.OnComboFinished(null);
        }

        private IEnumerator ComboCalculating(Message m) {
            yield return this.StartCoroutine(this.comboController.ComboCalculating((PlayerUnitPartyView)this.playerPartyController.partyView));
        }

        /// <summary>
        /// Compares against the state machine's static currentState, so it works without an
        /// instance.
        /// </summary>
        public static bool StateCheck(BattleState state) {
            return VelnelixStateMachine.currentState == state.ToString();
        }

        /// <summary>
        /// Clears queued skills, waits 2 scaled seconds, removes the old enemies and rewards, then
        /// advances the wave.
        /// </summary>
        public IEnumerator NextEnemyWave() {
            this.skillQueueController.ClearQueue();
			yield return new WaitForSeconds(2.0f);

            EnemyUnitPartyView enemyPartyView = (EnemyUnitPartyView)this.enemyPartyController.partyView;
            this.enemyPartyController.HideAllReward();
            enemyPartyView.ClearEnemies();

			if (!VELNELIX.GAME.isFinishedTutorial) {
				MessageManager.Instance.SendToListeners(new ObjectMessage(TutorialManager.MSG_RunStep, TutorialManager.TutorialSteps.Turn_2_Step_8));	
				MessageManager.Instance.SendToListeners(new ObjectMessage(TutorialManager.MSG_RunStep, TutorialManager.TutorialSteps.Turn_4_Step_1));	
			}
			
            yield return this.StartCoroutine(this.enemyWaveController.NextWave());
            // Read after NextWave has finished, so it is the index of the new wave.
            int currentEnemyWave = this.enemyWaveController.currentWaveIndex;

            if(!this.enemyWaveController.IsEndOfBattle()) {

				// The boss warning and its music play only on the last wave and only after the
				// tutorial.
				if(this.enemyWaveController.isLastWave && VELNELIX.GAME.isFinishedTutorial) {					
					MQAudioPlayer.instance.PlaySE("bt_bossup");
					yield return this.StartCoroutine(this.enemyWaveController.DisplayBossWarning());
					MQAudioPlayer.instance.PlayBGM("battle_boss");
				}

                // Cleared because the enemies it could refer to were removed above.
                this.playerPartyController.focusTarget = null;
                this.enemyPartyController.InitPartyUnits(this.dataMissionStart.item.enemy_patterns[currentEnemyWave]);

                this.ChangeState(BattleState.ReadyForBattleStart);
                this.enemyWaveController.PreDownloadNextWaveBunld();
            } else {
                // When no wave remains, unit skills are turned off before the victory screen.
                this.playerPartyController.EnablePartyUnitsSkillProc(false);
                this.StartCoroutine(this.systemUIController.Victory());
            }
        }

        /// <summary>
        /// Tutorial steps are triggered first, then party effects are hidden; fever mode adds combo
        /// cleanup and a damage bonus before FeverFight, otherwise units fight in order of the
        /// "move_speed" field.
        /// </summary>
        private IEnumerator BattleStart() {
			if (!VELNELIX.GAME.isFinishedTutorial) {
				MessageManager.Instance.SendToListeners(new ObjectMessage(TutorialManager.MSG_RunStep, TutorialManager.TutorialSteps.Turn_1_Step_3));	
				MessageManager.Instance.SendToListeners(new ObjectMessage(TutorialManager.MSG_RunStep, TutorialManager.TutorialSteps.Turn_2_Step_7));	
				MessageManager.Instance.SendToListeners(new ObjectMessage(TutorialManager.MSG_RunStep, TutorialManager.TutorialSteps.Turn_4_Step_4));	
			}

            ((PlayerUnitPartyView)this.playerPartyController.partyView).HidePartyAimIconViews();
            ((PlayerUnitPartyView)this.playerPartyController.partyView).SetActiveComboMatchedEffect(false);

            if (isFeverMode) {
				((PlayerUnitPartyView)this.playerPartyController.partyView).RotateToBuff();
                // Stops the fever countdown so its time-up handler cannot fire during the fight.
                this.countdownController.countdownView.timer.StopTimer();
				this.comboController.DisplayComboView(false);
                this.comboController.CleanMatchedComboEffect();
                yield return this.StartCoroutine(this.playerPartyController.CalculateUnitsDamageBonus());
                ((PlayerUnitPartyView)this.playerPartyController.partyView).DisplayComboElementIndex(false);
			}
            this.countdownController.DisplayFightButton(false);
            this.StartCoroutine(this.playerPartyController.SetComboDragDropEnable(false));
            this.playerPartyController.EnablePartyUnitsSkillProc(true);

			if(isFeverMode) { 
				yield return this.StartCoroutine(this.fightController.FeverFight());
				isFeverMode = false;
			}else{
				yield return this.StartCoroutine(this.fightController.FightByFieldOrder("move_speed"));
			}
        }
	}
}
