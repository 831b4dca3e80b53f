/*
 * Static helpers for effect conditions. They scale a configured value by its unit, compare the
 * result with a source value using an operator string, and roll a percentage chance.
 */
using System;

using UnityEngine;

namespace Pelsaza.Battle
{
    public class EffectValueHandler
    {
        public static object GetValueByUnit(object fromValue, object value, string unit)
        {
            object compareValue = null;
            if (unit == "fixed")
            {
                compareValue = value;
            }
            if (unit == "ratio")
            {
                compareValue = Mathf.CeilToInt(float.Parse(fromValue.ToString()) * (float.Parse(value.ToString()) / 100));
            }
            return compareValue;
        }

        /**
         * <summary>比較資料的function</summary>
         * <param name="fromValue"> switch 中的data 來源值 ex: 40 </param>
         * <param name="compareValue"> 需要比較的值 ex:20 </param>
         * <param name="valOperator"> String型態 ex:">=" </param>
         * <param name="unit"> String型態 ex:"ratio" 或是 "fixed" </param>
         * 
         * <returns>回傳值: 計算後是否比較運算為ture 或是false</returns>
         */
        public static bool Compare(object fromValue, object compareValue, string valOperator, string unit)
        {
            // Convert the type of value by unit.
            object valueAfterConvert;

            bool isTriggered = false;
            valueAfterConvert = GetValueByUnit(fromValue, compareValue, unit);
            // "=" and "==" compare the string forms. For example, 40 against "100" with unit ratio
            // becomes 40, and "40" equals "40". The other operators convert both sides with
            // Convert.ToInt32, so strings must be integer text. A null converted value counts as 0
            // there, but makes "=" throw. An unknown operator returns false.
            switch (valOperator)
            {
                case "=":
                case "==":
                    isTriggered = fromValue.ToString() == valueAfterConvert.ToString();
                    break;
                case ">":
                    isTriggered = Convert.ToInt32(fromValue) > Convert.ToInt32(valueAfterConvert);
                    break;
                case ">=":
                    isTriggered = Convert.ToInt32(fromValue) >= Convert.ToInt32(valueAfterConvert);
                    break;
                case "<":
                    isTriggered = Convert.ToInt32(fromValue) < Convert.ToInt32(valueAfterConvert);
                    break;
                case "<=":
                    isTriggered = Convert.ToInt32(fromValue) <= Convert.ToInt32(valueAfterConvert);
                    break;
            }
            return isTriggered;
        }

        public static bool IsTriggered(float ratio)
        {
            // A ratio of exactly 100 returns before any roll. Otherwise the roll is a float from 0
            // to 100 that passes when it is at or below the ratio.
            if (ratio == 100) return true;

            // The seed is the tick count truncated to int. Reseeding changes the shared
            // UnityEngine.Random state that the other rolls also use.
            UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
            float randomValueInTotal = UnityEngine.Random.Range(0f, 100f);
            return randomValueInTotal <= ratio ? true : false;
        }
    }
}
