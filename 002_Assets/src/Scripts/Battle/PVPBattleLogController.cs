/*
 * Replays a recorded PVP battle on the unit views. Translate walks each battle in the record. It
 * first pushes both parties' member status into the units through ConvertPartyMemberStatus. Then,
 * for each frame, it plays the sender's action through ConvertAction and starts ConvertResult for
 * every effect, pausing between frames. Actors maps member unit ids to views; AddActorsFromParty
 * must fill it before Translate runs, because every lookup indexes it directly. The lookup tables
 * turn actions, effect results, member statuses and element types into visual-effect and
 * status-icon codes. The result screen starts once the record is exhausted.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace Pelsaza.Battle
{
    public class PVPBattleLogController : MonoBehaviour
    {
        public PVPResultController resultController;
        public TurnView turnView;

        public UILabel log;

        /// <summary>
        /// Keyed by the integer member unit id. AddActorsFromParty fills it, and Translate and
        /// ConvertPartyMemberStatus read it with the indexer, so an id missing here throws
        /// KeyNotFoundException there.
        /// </summary>
        private Dictionary<int, PlayerUnitView> Actors = new Dictionary<int, PlayerUnitView>();

        /// <summary>
        /// The outer key is the name returned by GetRelatedEffectType().ToString() on the target's
        /// current action, and the inner key is the target's element type as an int. ConvertResult
        /// splits each value on '_', so "ES_DF" becomes "ES" and "DF", the two arguments to
        /// GenerateEffect.
        /// </summary>
        private Dictionary<string, Dictionary<int, string>> elementVisualEffectCode = new Dictionary<string, Dictionary<int, string>>
        {
            {"ES", new Dictionary<int, string>
                    {
                         {1, "ES_DF"},
                        {2, "ES_DA"},
                        {3, "ES_DW"},
                        {4, "ES_DE"},
                        {6, "ES_DD"}
                    }
            },
            {"EP", new Dictionary<int, string>
                    {
                       {1, "EP_DF"},
                        {2, "EP_DA"},
                        {3, "EP_DW"},
                        {4, "EP_DE"},
                        {6, "EP_DD"}
                    }
            }
        };

        /// <summary>
        /// Each value has two parts joined by '#', split before use: "BF#Status_01" becomes "BF"
        /// and "Status_01" for AddStatusIcon. ConvertPartyMemberStatus logs and skips any status
        /// that is absent here.
        /// </summary>
        private Dictionary<DataBattlePvp.MemberStatus.Status, string> statusIcons = new Dictionary<DataBattlePvp.MemberStatus.Status, string>
        {
            {DataBattlePvp.MemberStatus.Status._ATTACK_UP, "BF#Status_01"},
            {DataBattlePvp.MemberStatus.Status._ATTACK_SPEED_UP, "BF#Status_13"},
            {DataBattlePvp.MemberStatus.Status._SPEED_UP, "BF#Status_12"},
            {DataBattlePvp.MemberStatus.Status._DEFENSE_UP, "BF#Status_02"},
            {DataBattlePvp.MemberStatus.Status._DEFENSE_SPEED_UP, "BF#Status_03"},
            {DataBattlePvp.MemberStatus.Status._ATTACK_DOWN, "DF#Status_01"},
            {DataBattlePvp.MemberStatus.Status._ATTACK_SPEED_DOWN, "DF#Status_13"},
            {DataBattlePvp.MemberStatus.Status._SPEED_DOWN, "DF#Status_12"},
            {DataBattlePvp.MemberStatus.Status._DEFENSE_DOWN, "DF#Status_02"},
            {DataBattlePvp.MemberStatus.Status._DEFENSE_SPEED_DOWN, "DF#Status_03"},
            {DataBattlePvp.MemberStatus.Status._AUTO_RECOVER, "BF#Status_04"},
            {DataBattlePvp.MemberStatus.Status._RESISTANT_BLIND, "BF#Status_07"},
            {DataBattlePvp.MemberStatus.Status._RESISTANT_POISON, "BF#Status_05"},
            {DataBattlePvp.MemberStatus.Status._RESISTANT_HEAVY_POISON, "BF#Status_11"},
            {DataBattlePvp.MemberStatus.Status._RESISTANT_SILENCE, "BF#Status_08"},
            {DataBattlePvp.MemberStatus.Status._RESISTANT_STONE, "BF#Status_06"},
            {DataBattlePvp.MemberStatus.Status._RESISTANT_STUN, "BF#Status_09"},
            {DataBattlePvp.MemberStatus.Status._BLIND, "DF#Status_07"},
            {DataBattlePvp.MemberStatus.Status._POISON, "DF#Status_05"},
            {DataBattlePvp.MemberStatus.Status._HEAVY_POISON, "DF#Status_11"},
            {DataBattlePvp.MemberStatus.Status._SILENCE, "DF#Status_08"},
            {DataBattlePvp.MemberStatus.Status._STONE, "DF#Status_06"},
            {DataBattlePvp.MemberStatus.Status._STUN, "DF#Status_09"}
        };

        /// <summary>
        /// Only these four actions have a visual effect code; ConvertAction leaves the code empty
        /// for every other action.
        /// </summary>
        private Dictionary<DataBattlePvp.FrameEvent.Action, string> actionVisualEffectCode = new Dictionary<DataBattlePvp.FrameEvent.Action, string>
        {
            {DataBattlePvp.FrameEvent.Action._CURE, "MS_CL"},
            {DataBattlePvp.FrameEvent.Action._POISON, "DF_C1"},
            {DataBattlePvp.FrameEvent.Action._HEAVY_POISON, "DF_C2"},
            {DataBattlePvp.FrameEvent.Action._RECOVER, "MS_HH"},
        };

        /// <summary>
        /// Maps an effect result to the icon code of the matching member status. The attack_with_
        /// variant and the bare variant of an ailment share one icon, so attack_with_poison and
        /// _POISON both return the _POISON icon. Results without a case, such as _DAMAGE and
        /// _RECOVERY, return string.Empty, which ConvertResult treats as no icon.
        /// </summary>
        private string GetReaultReferencedStatusCode(DataBattlePvp.Effect.Result result)
        {
            string resultIconCode = string.Empty;

            switch (result)
            {
                case DataBattlePvp.Effect.Result.attack_with_blind:
                case DataBattlePvp.Effect.Result._BLIND:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._BLIND];
                    break;
                case DataBattlePvp.Effect.Result.attack_with_poison:
                case DataBattlePvp.Effect.Result._POISON:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._POISON];
                    break;
                case DataBattlePvp.Effect.Result.attack_with_heavy_poison:
                case DataBattlePvp.Effect.Result._HEAVY_POISON:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._HEAVY_POISON];
                    break;
                case DataBattlePvp.Effect.Result.attack_with_silence:
                case DataBattlePvp.Effect.Result._SILENCE:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._SILENCE];
                    break;
                case DataBattlePvp.Effect.Result.attack_with_stone:
                case DataBattlePvp.Effect.Result._STONE:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._STONE];
                    break;
                case DataBattlePvp.Effect.Result.attack_with_stun:
                case DataBattlePvp.Effect.Result._STUN:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._STUN];
                    break;
                case DataBattlePvp.Effect.Result.attack_up:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._ATTACK_UP];
                    break;
                case DataBattlePvp.Effect.Result.attack_down:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._ATTACK_DOWN];
                    break;
                case DataBattlePvp.Effect.Result.attack_speed_down:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._ATTACK_SPEED_DOWN];
                    break;
                case DataBattlePvp.Effect.Result.attack_speed_up:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._ATTACK_SPEED_UP];
                    break;
                case DataBattlePvp.Effect.Result.defense_up:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._DEFENSE_UP];
                    break;
                case DataBattlePvp.Effect.Result.defense_down:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._DEFENSE_DOWN];
                    break;
                case DataBattlePvp.Effect.Result.defense_speed_up:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._DEFENSE_SPEED_UP];
                    break;
                case DataBattlePvp.Effect.Result.defense_speed_down:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._DEFENSE_SPEED_DOWN];
                    break;
                case DataBattlePvp.Effect.Result.resistant_blind:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._RESISTANT_BLIND];
                    break;
                case DataBattlePvp.Effect.Result.resistant_poison:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._RESISTANT_POISON];
                    break;
                case DataBattlePvp.Effect.Result.resistant_heavy_poison:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._RESISTANT_HEAVY_POISON];
                    break;
                case DataBattlePvp.Effect.Result.resistant_silence:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._RESISTANT_SILENCE];
                    break;
                case DataBattlePvp.Effect.Result.resistant_stone:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._RESISTANT_STONE];
                    break;
                case DataBattlePvp.Effect.Result.resistant_stun:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._RESISTANT_STUN];
                    break;
                case DataBattlePvp.Effect.Result.speed_up:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._SPEED_UP];
                    break;
                case DataBattlePvp.Effect.Result.speed_down:
                    resultIconCode = statusIcons[DataBattlePvp.MemberStatus.Status._SPEED_DOWN];
                    break;
                default:
                    break;
            }

            return resultIconCode;
        }

        /// <summary>
        /// Plays the animation for one frame's action on the unit that sent it.
        /// </summary>
        public IEnumerator ConvertAction(PlayerUnitView unitView, DataBattlePvp.FrameEvent.Action action )
        {
            // A unit whose grandparent object is named "Enemy Party View" gets isReverse true, and
            // that value is passed to the attack animation. Renaming that object or nesting units
            // differently changes the value passed.
            bool isReverse = unitView.gameObject.transform.parent.parent.name == "Enemy Party View" ? true : false;
            string visualEffectCode = string.Empty;

            // Looked up before the switch so the status cases below can use it; it stays empty for
            // actions not in actionVisualEffectCode.
            if(actionVisualEffectCode.ContainsKey(action))
            {
                visualEffectCode = actionVisualEffectCode[action];
            }
            switch(action)
            {
                case DataBattlePvp.FrameEvent.Action._ATTACK:             
                    {
                        yield return StartCoroutine(unitView.PVPAttackAction(isReverse));
                    }
                    break;
                // Both steps are awaited in turn, so the attack animation finishes before the
                // skill cut scene starts.
                case DataBattlePvp.FrameEvent.Action._SKILL:
                    {                      
                        yield return StartCoroutine(unitView.PVPAttackAction(isReverse));
                        yield return StartCoroutine(unitView.SkillCutSceneAction());
                    }
                    break;
                // These four actions spawn their effect on the unit's parent object through the
                // party's actionGenerator and do not wait, so the coroutine ends at once.
                // actionGenerator must already be assigned.
                case DataBattlePvp.FrameEvent.Action._RECOVER:
                case DataBattlePvp.FrameEvent.Action._CURE:
                case DataBattlePvp.FrameEvent.Action._POISON:
                case DataBattlePvp.FrameEvent.Action._HEAVY_POISON:                                                       
                    unitView.unitController.partyController.actionGenerator.GenerateEffect(unitView.transform.parent.gameObject, visualEffectCode, "effect_on_player", "enemy");       
                    break;
                // _AGGRAVATE, _ENHANCE and _EXPIRE play nothing, and any other action value
                // matches no case and also does nothing.
                case DataBattlePvp.FrameEvent.Action._AGGRAVATE:
                    break;
                case DataBattlePvp.FrameEvent.Action._ENHANCE:
                    break;
                case DataBattlePvp.FrameEvent.Action._EXPIRE:
                    break;
            }
        }

        /// <summary>
        /// Shows one effect of a frame on its target. It first adds the status icon for the result.
        /// For _DAMAGE it plays an element hit effect, shows the number and awaits the hit
        /// reaction; for _RECOVERY it only shows the number. Translate starts it without waiting,
        /// so everything up to the first yield, including the read of the target's current_action,
        /// runs before the next effect is handled.
        /// </summary>
        public IEnumerator ConvertResult(PlayerUnitView attacker,
                                                        PlayerUnitView target,
                                                        DataBattlePvp.Effect effect,
                                                        DataBattlePvp.FrameEvent.Action action)
        {
            string resultIconCode = GetReaultReferencedStatusCode(effect.result);
            // An empty code means the result has no icon, so nothing is added.
            if (resultIconCode != string.Empty)
            {
                string[] icon = resultIconCode.Split(new char[] { '#' } );
                target.statusView.AddStatusIcon(icon[0], icon[1]);
            }
            // A point of -1 skips both the damage and the recovery display, but the status icon
            // above is still added.
            if (effect.point != -1)
            {
                DamageValueView damageValueView = null;
                // Heavy poison uses the damage view on the unit itself, and every other action
                // uses the one on its action view.
                if (action == DataBattlePvp.FrameEvent.Action._HEAVY_POISON)
                {
                    damageValueView = target.unitController.unitView.damageValueView;
                }
                else
                {
                    damageValueView = target.unitController.unitView.actionView.damageValueView;
                }

                if (effect.result == DataBattlePvp.Effect.Result._DAMAGE)
                {
                    // Only coefficients 50 and 200 trigger the element hit effect below. Any other
                    // value still shows the damage number but plays no effect.
                    int attributeCoefficient = attacker.elementView.GetVisualEffectCoefficient(target.elementView);
                    // Reads the AttackAction that Translate stored on the target just before
                    // starting this coroutine. The cast must succeed, and the outer dictionary
                    // indexer needs its effect type name to be "ES" or "EP".
                    Dictionary<int, string> effectCodes = elementVisualEffectCode[((DataBattlePvp.Action.AttackAction)target.unitController.battleUnit.item.current_action).GetRelatedEffectType().ToString()];
                    int elementType = (int)target.unitController.battleUnit.elementType;
                    // An element type with no entry falls back to "_", which splits into two empty
                    // strings, so GenerateEffect still gets two arguments. A listed type such as 1
                    // under "ES" gives "ES" and "DF".
                    string[] effectCode = (effectCodes.ContainsKey(elementType) ? effectCodes[elementType] : "_").Split(new char[]{'_'});
                    Debug.Log("attacker: " + attacker.gameObject.name + ", target: " + target.gameObject.name + ", effectCode: " + effectCode[0]);
                    switch (attributeCoefficient)
                    {
                        case 50:
                            // The target's previous effect is stopped first only when GameState
                            // holds a battle manager and its hasPrevEffect flag is set.
                            if (GameState.currentState.battleManager != null)
                            {
                                if (GameState.currentState.battleManager.hasPrevEffect)
                                {
                                    target.unitController.StopPreviousEffect();
                                }
                            }

                            target.unitController.actionView.GenerateEffect(effectCode[0], effectCode[1]);
                            break;
                        case 200:
                            if (GameState.currentState.battleManager != null)
                            {
                                if (GameState.currentState.battleManager.hasPrevEffect)
                                {
                                    target.unitController.StopPreviousEffect();
                                }
                            }

                            target.unitController.actionView.GenerateEffect(effectCode[0], effectCode[1]);
                            break;
                        default:
                            break;
                    }              
                    
                    // The number is displayed before the hit reaction is awaited, so it appears as
                    // the reaction begins.
                    damageValueView.DisplayResult(DamageValueView.ResultDisplayType._DAMAGE, effect.point);            
                    yield return StartCoroutine(target.SetDamageAction(attacker));
                }
                else if(effect.result == DataBattlePvp.Effect.Result._RECOVERY)
                {
                    damageValueView.DisplayResult(DamageValueView.ResultDisplayType._RECOVER, effect.point);
                }
            }
            yield break;
        }

        /// <summary>
        /// Copies one party's status snapshot into each listed unit and rebuilds that unit's status
        /// icons.
        /// </summary>
        public void ConvertPartyMemberStatus(List<DataBattlePvp.MemberStatus> partyMemberStatus)
        {
            foreach(DataBattlePvp.MemberStatus memberStatus in partyMemberStatus)
            {
                PlayerUnitView unitView = Actors[(int)memberStatus.member_unit_id];
                Debug.Log("PVP HP Check, BattleUnit.hp = " + unitView.unitController.battleUnit.hp);
                Debug.Log("PVP HP Check, Status.hp = " + memberStatus.hp);
                // Assigned even for dead units, so their data stays current while their icons are
                // left as they were.
                unitView.unitController.battleUnit.item = memberStatus;
         
                if (unitView.unitController.battleUnit.isDead)
                    continue;
                
                // Icons are cleared and re-added from current_state each time, so the shown set
                // follows the latest snapshot instead of piling up.
                unitView.statusView.ClearStatusIcon();
                foreach (DataBattlePvp.MemberStatus.Status status in memberStatus.current_state)
                {
                    if (!statusIcons.ContainsKey(status))
                    {
                        Debug.LogWarning("Can not find icon for " + status);
                        continue;
                    }

                    string[] icon = statusIcons[status].Split(new char[] { '#' });
                    unitView.statusView.AddStatusIcon(icon[0], icon[1]);
                }
            }
        }

        /// <summary>
        /// Registers each unit view that has a controller under its member unit id parsed as an
        /// int. Int32.Parse throws on a non-numeric id and Dictionary.Add throws on an id that is
        /// already registered, so registering the same party twice fails. The cast expects each
        /// such view to be a PlayerUnitView.
        /// </summary>
        public void AddActorsFromParty(UnitPartyView partyView)
        {
            foreach (UnitView unitView in partyView.unitViews)
            {
                if (unitView.unitController != null)
                {
                    Actors.Add(Int32.Parse(unitView.unitController.battleUnit.memberUnitId), (PlayerUnitView)unitView);
                }
            }
        }

        /// <summary>
        /// Drives the whole replay; PVPBattleManager starts it on the transition into BattleStart.
        /// </summary>
        public IEnumerator Translate(DataBattlePvp.Record records)
        {
            int battleIndex = 0;
            foreach (DataBattlePvp.Battle battle in records.battle)
            {
                // Both parties' statuses are applied at the start of each battle entry, before any
                // of its frames play.
                ConvertPartyMemberStatus(battle.party_a);
                ConvertPartyMemberStatus(battle.party_b);

                foreach (DataBattlePvp.FrameEvent frame in battle.frame)
                {
                    PlayerUnitView attacker = Actors[frame.sender];

                    // A frame whose first effect has a heavy-poison result is replayed as a
                    // heavy-poison action. ConvertAction then plays that effect, and ConvertResult
                    // picks the unit's own damage view. Because this reads effects[0], every frame
                    // needs at least one effect.
                    if (frame.effects[0].result == DataBattlePvp.Effect.Result._HEAVY_POISON)
                    {
                        frame.action = DataBattlePvp.FrameEvent.Action._HEAVY_POISON;
                    }
                    // Awaited, so the action animation finishes before any result is shown.
                    yield return StartCoroutine(ConvertAction(attacker, frame.action));

                    foreach (DataBattlePvp.Effect effect in frame.effects)
                    {
                        PlayerUnitView target = Actors[effect.receiver];
                        // Stored before ConvertResult starts, because ConvertResult reads it to
                        // choose between the ES and EP effect tables.
                        target.unitController.battleUnit.item.current_action = new DataBattlePvp.Action.AttackAction(frame);
                        // Not awaited: all effects of a frame play together, and the loop moves on
                        // while damage reactions are still running.
                        StartCoroutine(ConvertResult(attacker, target, effect, frame.action));
                    }

                    // Fixed gap between frames. Results run in parallel, so a damage reaction
                    // longer than 0.7 seconds overlaps the next frame's action.
                    yield return new WaitForSeconds(0.7f);
                }
              
                battleIndex++;
            }
            // Started after the last frame's gap; records.result chooses the win or lose sprite in
            // PVPResultController.
            StartCoroutine(resultController.ShowPVPResult(records.result));
        }

        /// <summary>
        /// Returns the CommData.EffectList entry for the code. When the code is not present it logs
        /// a warning and returns null, so callers must handle null.
        /// </summary>
        public Effect GetEffectData(string effectCode)
        {
            Effect effectData = null;

            if (CommData.EffectList.ContainsKey(effectCode))
            {
                effectData = CommData.EffectList[effectCode];
            }
            else
            {
                Debug.LogWarning("Can not find effect for visual effect code: " + effectCode);
            }

            return effectData;
        }
    }
}
