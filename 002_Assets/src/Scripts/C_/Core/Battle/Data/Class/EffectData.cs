/*
 * Holds one battle effect's JSON-mapped settings and adjusts two of them lazily, once each:
 * reading value turns a base-inclusive ratio into base plus percent, and CalculateLevelBonus
 * scales the field named by level_bonus.target by skill level. GetCopy is shallow, so copies share
 * arrays and keep both done-flags.
 */
using Newtonsoft.Json;

namespace Pelsaza.Battle
{
    public class EffectData
    {
        public string effectDataTypeName;

        string _value;

        [JsonIgnore]
        bool isCalculatedBaseValue = false;

        public string value
        {
            get
            {
                // Example: _value "20", value_unit "ratio", is_include_base_value 1 gives "120" on
                // first read and "120" after. For other units the flag stays false, so the check
                // repeats on every read without changing anything.
                if (isCalculatedBaseValue == false && is_include_base_value == 1)
                {
                    if (value_unit == "ratio")
                    {
                        isCalculatedBaseValue = true;
                        // int.Parse throws if the stored text is not an integer.
                        _value = (int.Parse(_value) + 100).ToString();
                    }
                }
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public string value_unit; // "ratio" or "fixed"
        public string value_operator;

        public int effect_type;

        public string ignore_defense;

        public string from = "self";
        public string from_field;

        public string to = "target";
        public string to_field;

        public string element_type = "999";

        public int turn;

        public FilterCondition[] scope;

        public string[] action;

        public int trigger_ratio = 100;

        public string hook;

        public int is_stack;

        public string effect_group;

        public LevelBonus level_bonus;

        public class LevelBonus
        {
            // The target field name to apply the bonus.
            public string target;

            public string coefficient = "0";
        }

        public int is_include_base_value;

        // 計算の種類（"iup", "imp" は発動演出なし）
        public string calc_type;

        // 発動回数と、各発動までの間隔（秒）
        public int proc_time = 1;
        public float[] proc_interval = new float[0];

        bool calculatedLevelBonus;

        public EffectData GetCopy()
        {
            // Made after a read or bonus step, the copy will not redo it.
            return (EffectData) MemberwiseClone();
        }

        public void CalculateLevelBonus(int skillLevel)
        {
            // Termenate the function if it did not set up bonus property.
            if (level_bonus == null || calculatedLevelBonus)
            {
                return;
            }

            // Termenate the function if setting up bonus's target property is empty.
            if (string.IsNullOrEmpty(level_bonus.target))
            {
                return;
            }

            System.Reflection.MemberInfo[] memberInfos = null;
            // GetMember matches the name case-sensitively among public members; only the first
            // match is used.
            memberInfos = typeof(EffectData).GetMember(level_bonus.target);
            // Termenate the function if can not find setting up bonus's target property.
            if (memberInfos.Length == 0)
            {
                return;
            }

            System.Reflection.MemberInfo memberInfo = memberInfos[0];
            object fieldValue = ClassMemberUtil.GetMemberValue(this, memberInfo);
            // Both the field's text and coefficient must parse as numbers or this throws.
            int newValue = VELNELIX.FORMULA.calc_skill_level_bonus(int.Parse(fieldValue.ToString()), skillLevel, float.Parse(level_bonus.coefficient));
            ClassMemberUtil.SetMemberValue(this, memberInfo, newValue);
            // Set only after a successful write, so the early returns let a later call try again.
            calculatedLevelBonus = true;
        }
    }
}
