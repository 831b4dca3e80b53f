/*
 * Shows or hides battle help panels: each call sets the shared background and then only the panel
 * or panels chosen by the info type to the same visibility.
 */
using UnityEngine;

namespace Pelsaza.Battle {
	public class BattleHelpView : MonoBehaviour {

		public enum InfoType {
			AbnormalStatus,
			ElementRules,
			TutorialElementRules,
			All
		}
	
		public GameObject abnormalStatus;
		public GameObject elementRules;
		public GameObject tutorialElementRules;
		public GameObject background;

		public UIEventListener eventListener;

		/// <summary>
		/// The background follows the latest call, so hiding one panel also hides the background
		/// under any other panel still shown.
		/// </summary>
		public void DisplayBattleHelp(InfoType infoType, bool display) {
			this.background.SetActive(display);

			switch(infoType) {
			case InfoType.ElementRules:
				this.elementRules.SetActive(display);
				break;
			case InfoType.AbnormalStatus:
				this.abnormalStatus.SetActive(display);
				break;
			// All covers the element rules and abnormal status panels but leaves the tutorial
			// element rules panel untouched.
			case InfoType.All:
				this.elementRules.SetActive(display);
				this.abnormalStatus.SetActive(display);
				break;
			case InfoType.TutorialElementRules:
				this.tutorialElementRules.SetActive(display);
				break;
			}
		}
	}
}
