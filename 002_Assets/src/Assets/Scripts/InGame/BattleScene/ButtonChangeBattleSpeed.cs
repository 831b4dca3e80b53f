/*
 * Cycles game time scale through 1, 1.5, 2 and 3 on each click. The index is static, so it
 * persists across instances and scene loads.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
	public class ButtonChangeBattleSpeed : MonoBehaviour
	{
		public UILabel buttonLabel;
		static float[] speeds = new float[]{1.0f, 1.5f, 2.0f, 3.0f};
		static int currentSpeedIndex = 0;


		void OnClick()
		{
			currentSpeedIndex += 1;

			// After 3.0 the cycle wraps back to 1.0.
			if (currentSpeedIndex >= speeds.Length) 
			{
				currentSpeedIndex = 0;
			}
			Time.timeScale = speeds[currentSpeedIndex];

			buttonLabel.text = "Speed x " + speeds[currentSpeedIndex].ToString();
		}

		public static float GetCurrentSpeed()
		{
			return speeds[currentSpeedIndex];
		}
	}
}
