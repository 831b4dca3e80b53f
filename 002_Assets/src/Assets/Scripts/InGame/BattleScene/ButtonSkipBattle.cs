/*
 * Skipping ends the tutorial and loads its scene; otherwise it loads rewards.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
	public class ButtonSkipBattle : MonoBehaviour
	{
		void OnClick()
		{
			if (!VELNELIX.GAME.isFinishedTutorial) {
				VELNELIX.GAME.isFinishedTutorial = true;
				Application.LoadLevel("sc_tutorial");
			} else {
				Application.LoadLevel("sc_battle_reward");
			}
		}
	}
}
