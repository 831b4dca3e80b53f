/*
 * Shows tutorial dialog lines through a ScenarioContentHandler. Only the text is passed, and the
 * dialog box is made visible every time a line is set.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
	public class TutorialScenarioController : MonoBehaviour
	{
		public ScenarioContentHandler scenarioHandler;

		//*************************************** Public Methods ******************************************
		public void SetDialog(string dialog)
		{
			scenarioHandler.SetScenarioContent(null, null, dialog, null, true);

			// 每次设置台词的时候默认都会显示台词框
			DisplayDialog(true);
		}

		public void DisplayDialog(bool isDisplay)
		{
			// Activates or deactivates the whole handler object.
			scenarioHandler.gameObject.SetActive(isDisplay);
		}
	}
}
