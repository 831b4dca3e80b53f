using UnityEngine;

namespace Pelsaza.Battle
{
    /// <summary>
    /// ユニットが受けた攻撃のエフェクトと数値の表示
    /// </summary>
    public class ActionView : MonoBehaviour
    {
        // エフェクトのプレハブの置き場所（Resources）
        private const string EffectResourcePath = "Effects/";
        // エフェクトを消すまでの時間
        private const float EffectLifeTime = 1.5f;

        public DamageValueView damageValueView;

        // 最後に出したエフェクト
        [HideInInspector]
        public GameObject currentEffect;

        // 攻撃の範囲（ES:単体, EP:全体）と属性（DF, DA, ...）から決まるエフェクトを出す
        public void GenerateEffect(string effectType, string elementCode)
        {
            string effectCode = effectType + "_" + elementCode;
            GameObject prefab = Resources.Load(EffectResourcePath + effectCode) as GameObject;
            if (prefab == null)
            {
                Debug.LogWarning("Can not find effect: " + effectCode);
                return;
            }

            currentEffect = NGUITools.AddChild(gameObject, prefab);
            Destroy(currentEffect, EffectLifeTime);
        }
    }
}
