/*
 * Highlights tutorial UI pieces by moving them, or a named child of each, onto the
 * "battle_tutorial" layer. Layers are restored from the values TutorialUIView recorded at Awake.
 * Clicks on the help view are also turned into the next tutorial step while the tutorial is
 * unfinished.
 */
using UnityEngine;

namespace Pelsaza.Battle
{
	public class TutorialUIController : MonoBehaviour
	{
		public TutorialUIView tutorialUIView;
		public BattleHelpView battleHelpView;
		public GameObject elementRuleWedget;

		//******************************  override method ********************************* 

		void Start()
		{
			elementRuleWedget.SetActive(false);
			// Assigning with = replaces any handler already on onClick. OnDestroy later removes
			// this one.
			battleHelpView.eventListener.onClick = ClickedHelpView;
		}

		void OnDestroy()
		{
			battleHelpView.eventListener.onClick -= ClickedHelpView;
		}

		//******************************  Public method ********************************* 
		private void ClickedHelpView(GameObject go)
		{
			// Once the tutorial is finished, clicks on the help view do nothing here.
			if (!VELNELIX.GAME.isFinishedTutorial)
				MessageManager.Instance.SendToListeners(new ObjectMessage("TutorialManager.MSG_RunStep", TutorialManager.TutorialSteps.Turn_1_Step_10));
		}

		public void SetComponentsHighLight(string[] componentNames, string children = "")
		{
			// The reset is called without a child path, so every component itself returns to its
			// recorded layer first. Only the names in the current call stay highlighted, and
			// unknown names are skipped.
			ResetComponentsLayer();

			foreach (string componentName in componentNames)
			{
				GameObject targetComp = tutorialUIView.GetTutorialComponent(componentName);
				if (targetComp == null)
					continue;

				// A non-empty path moves only that child of each component to the highlight layer.
				if (children != string.Empty)
					targetComp.transform.Find(children).gameObject.layer = LayerMask.NameToLayer("battle_tutorial");
				else
					targetComp.layer = LayerMask.NameToLayer("battle_tutorial");
			}
		}

		public void ResetComponentsLayer(string children = "")
		{
			foreach (GameObject comp in tutorialUIView.components.Values)
			{
				// With a path, each child found is restored to the layer recorded for its parent
				// component. Components without that child are skipped.
				if (children != string.Empty)
				{
					Transform childrenTran = comp.transform.Find(children);
					if (childrenTran != null)
						childrenTran.gameObject.layer = tutorialUIView.componentLayers[comp.name];
				}
				else
					comp.layer = tutorialUIView.componentLayers[comp.name];
			}
		}
	}
}
