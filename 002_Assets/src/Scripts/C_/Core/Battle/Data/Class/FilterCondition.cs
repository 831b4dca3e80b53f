/*
 * Picks the units an effect scope applies to. First the range chooses candidates: the caller
 * itself, the acting party, the opposing party, or the acting party's last attack targets. When a
 * field is named, the code reads that BattleUnit member from each candidate. It keeps the
 * candidate for every listed value that passes EffectValueHandler.Compare with the comparator and
 * value_unit. A condition with an empty field returns the range's candidates without filtering.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Pelsaza.Battle
{
    public class FilterCondition : EffectCondition
    {
        public string range;

        public UnitController[] GetTargets(UnitController selfController, PartyController attackerPartyController, PartyController targetPartyController)
        {
            UnitController[] unitControllers = null;

            // This flag is passed as the ignoreDead argument. It is false only when the filter
            // field is is_dead. The enemy_single range passes true no matter what the field is.
            bool isIncludedDeadUnit = this.field == "is_dead" ? false : true;

            Debug.Log("range: " + range);

            switch (range)
            {
                case "self":
                    unitControllers = new UnitController[1];
                    unitControllers[0] = selfController;
                    break;

                case "party_single":
                    unitControllers = attackerPartyController.GetAttackTargets(count: 1, ignoreDead: isIncludedDeadUnit);
                    break;

                case "party":
                    unitControllers = attackerPartyController.GetAttackTargets(attackerPartyController.unitControllers.Length, isIncludedDeadUnit);
                    break;

                case "enemy_single":
                    unitControllers = targetPartyController.GetAttackTargets(count: 1, ignoreDead: true);
                    break;

                case "enemy_party":
                    unitControllers = targetPartyController.GetAttackTargets(targetPartyController.unitControllers.Length, isIncludedDeadUnit);
                    break;

                case "last_attack_target":
                    unitControllers = attackerPartyController.lastAttackTargets;
                    break;
            }

            // An unknown range only logs. The result stays null: it is returned as null when field
            // is empty, and the Length read below throws when field is set.
            if (unitControllers == null)
            {
                Debug.LogError("There is no range matched: " + range);
            }

            if (!string.IsNullOrEmpty(this.field))
            {
                List<UnitController> targetList = new List<UnitController>();
                for (int i = 0; i < unitControllers.Length; i++)
                {
                    UnitController targetController = unitControllers[i];
                    if (string.IsNullOrEmpty(this.field)) continue;

                    System.Reflection.MemberInfo[] memberInfos = typeof(BattleUnit).GetMember(this.field);
                    if (memberInfos.Length == 0)
                    {
                        Debug.LogWarning("Could not find filter field \"" + this.field + "\".");
                        continue;
                    }
                    System.Reflection.MemberInfo memberInfo = memberInfos[0];
                    object fieldValue = ClassMemberUtil.GetMemberValue(targetController.battleUnit, memberInfo);

                    // add effect to targetController
                    foreach (string val in this.value)
                    {
                        string data = val;
                        // The value "999" is replaced by the same member read from the caller's
                        // own BattleUnit, so the candidate is compared with the caller's value.
                        if (val == "999")
                        {
                            data = ClassMemberUtil.GetMemberValue(
                              selfController.battleUnit,
                              memberInfo).ToString();
                        }
                        // With unit "ratio", the listed value becomes a percentage of the
                        // candidate's own field. For example, a field of 80 with value "50" gives
                        // 40, so ">=" passes because 80 >= 40.
                        if (EffectValueHandler.Compare(fieldValue, data, this.comparator, value_unit))
                        {
                            targetList.Add(targetController);
                        }
                    }
                }
                unitControllers = targetList.ToArray();
            }
            return unitControllers;
        }
    }
}
