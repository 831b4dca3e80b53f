/*
 * Sets up and sequences a PVP replay scene. Awake registers this object in GameState, loads the
 * battle record from CommData or, failing that, from local JSON, and switches the audio. Start
 * builds a chain of states in which each handler triggers the next: units are built and registered
 * with the log controller, the party-info panels are shown, and then the battle log is replayed.
 * Other objects can change state by sending MSG_ChangeState with a state name.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Pelsaza.Battle
{

    public class PVPBattleManager : MonoBehaviour
    {
        /// <summary>
        /// The names serve as the state machine's string keys, so renaming a member changes the key
        /// that MSG_ChangeState messages must carry.
        /// </summary>
        public enum BattleState {
            Idle,
            PrepareUnits,
            DisplayPartyInfo,
            BattleStart,
            RoundEnd,
        }

        public const string MSG_ChangeState = "BattleManager.ChangeState";

        public PlayerPartyController playerPartyController;
        public PlayerPartyController enemyPartyController;
        public ObmeRioDispatcher actionDispatcher;
        public BattleSystemUIController systemUIController;
        public PVPBattleLogController battleLogController;
        public PartyInfoController partyInfoUIController;
        // 新しいエフェクトを出す前に、前のエフェクトを消すかどうか
        public bool hasPrevEffect = true;

        private DataBattlePvp dataBattlePVP;
        private VelnelixStateMachine battleStateMachine = new VelnelixStateMachine();

        void Awake()
        {
            AudioCenter.player.StopBGM();
            // All daemons are switched off, then only the audio one is switched back on.
            // PVPResultController turns them all on again before leaving the scene.
            DaemonManager.SetAllDaemonsActive(false);
            DaemonManager.SetDaemonsActive(true, "MasterAudio");

            // Lets other code, such as the hasPrevEffect check in ConvertResult, reach this
            // manager; OnDestroy clears it again.
            GameState.currentState.battleManager = this;
            BattleManager.isFeverMode = false;
            dataBattlePVP = CommData.BattlePVP;

            if (dataBattlePVP == null)
                dataBattlePVP = LocalStorage<DataBattlePvp>.LoadFromJson();

            // Calls the private ChangeState overload by name, so the message's obj must convert to
            // a BattleState name as a string.
            MessageManager.Instance.RegisterListener(new Listener(MSG_ChangeState, gameObject, "ChangeState"));
            AudioCenter.player.PlayBGM("BGM_02");
        }

        void OnDestroy()
        {
            Time.timeScale = 1;
            GameState.currentState.battleManager = null;
            MessageManager.Instance.RemoveListener(MSG_ChangeState, gameObject);
        }

        void Start()
        {
            InitBattleStates();
            ChangeState(BattleState.PrepareUnits);
            playerPartyController.actionGenerator = new BattleActionGenerator(actionDispatcher);
            enemyPartyController.actionGenerator = new BattleActionGenerator(actionDispatcher);
        }

        private void InitBattleStates()
        {
            ChangeState(BattleState.Idle);

            // Units are deployed without the leader bonus and registered in the log controller's
            // actor table before the party info appears. Translate relies on that table for every
            // lookup.
            AddBattleState(BattleState.Idle, BattleState.PrepareUnits, () =>
            {
                playerPartyController.InitPartyUnits(dataBattlePVP.item.record.before.party_a.units);
                playerPartyController.DeployPartyView(false);
                enemyPartyController.InitPartyUnits(dataBattlePVP.item.record.before.party_b.units);
                enemyPartyController.DeployPartyView(false);
                battleLogController.AddActorsFromParty(playerPartyController.partyView);
                battleLogController.AddActorsFromParty(enemyPartyController.partyView);
               
                ChangeState(BattleState.DisplayPartyInfo);
            });

            AddBattleState(BattleState.PrepareUnits, BattleState.DisplayPartyInfo, () =>
            {
                StartCoroutine(InitPartyInfo());   
            });
            
            AddBattleState(BattleState.DisplayPartyInfo, BattleState.BattleStart, () =>
            {
                StartCoroutine(battleLogController.Translate(dataBattlePVP.item.record));
            });

            AddBattleState(BattleState.BattleStart, BattleState.RoundEnd, () =>
            {
            });
        }

        IEnumerator InitPartyInfo()
        {
            // The first unit in each party's pre-battle list is taken as its leader, so each list
            // needs at least one unit.
            string playerLeaderUnitId = dataBattlePVP.item.record.before.party_a.units[0].unit_id;
            partyInfoUIController.SetPartyInfo(PartyInfoController.PartySide.Player, dataBattlePVP.item.member_info, playerLeaderUnitId);
            string enemyLeaderUnitId = dataBattlePVP.item.record.before.party_b.units[0].unit_id;
            partyInfoUIController.SetPartyInfo(PartyInfoController.PartySide.Rival, dataBattlePVP.item.rival_info, enemyLeaderUnitId);
            partyInfoUIController.ShowPartyInfo();

            yield return new WaitForSeconds(3f);

            // ClosePartyInfo runs on its own for one second, but only 0.5 seconds are waited here,
            // so the battle starts while the panels are still closing.
            StartCoroutine(partyInfoUIController.ClosePartyInfo());

            yield return new WaitForSeconds(0.5f);

            ChangeState(BattleState.BattleStart);
        }
        
        private void AddBattleState(BattleState state, BattleState nextState, VelnelixStateMachine.StateHandler stateHandler)
        {
            battleStateMachine.AddState(state.ToString(), nextState.ToString(), stateHandler);
        }

        /// <summary>
        /// Target of the MSG_ChangeState listener registered in Awake.
        /// </summary>
        private void ChangeState(ObjectMessage m)
        {
            battleStateMachine.ChangeState(m.obj.ToString());
        }

        private void ChangeState(BattleState state)
        {
            battleStateMachine.ChangeState(state.ToString());
        }
    }
}
