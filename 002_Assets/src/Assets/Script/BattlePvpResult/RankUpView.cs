/*
 * Exposes the sprite and value label of the rank-up display.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class RankUpView : MonoBehaviour
	{
		public UISprite spriteGet;
		public UILabel labelValue;
	}
}
