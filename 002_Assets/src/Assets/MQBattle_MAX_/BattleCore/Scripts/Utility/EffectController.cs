using UnityEngine;

namespace Pelsaza.Battle
{
	/// <summary>
	/// 戦闘中のエフェクトをまとめるオブジェクト
	/// </summary>
	public class EffectController : MonoBehaviour
	{
	}
}
