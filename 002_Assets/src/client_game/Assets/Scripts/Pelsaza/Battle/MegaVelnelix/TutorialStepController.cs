using UnityEngine;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	/// <summary>
	/// バトルのチュートリアルを進める。ステップは TutorialSteps の順に一つずつ進み、
	/// 順番でないステップ（同じ所から続けて送られる先のステップ）は無視する。最後のステップ（勝利）は必ず受け付ける
	/// </summary>
	public class TutorialStepController : MonoBehaviour
	{
		public TutorialUIController tutorialUIController;
		public TutorialScenarioController tutorialScenarioController;

		// ステップごとに目立たせる部品
		private static readonly Dictionary<TutorialManager.TutorialSteps, string[]> highLights = new Dictionary<TutorialManager.TutorialSteps, string[]>
		{
			{ TutorialManager.TutorialSteps.Turn_1_Step_3, new string[] { "Player Party" } },
			{ TutorialManager.TutorialSteps.Turn_1_Step_4, new string[] { "Enemy Party" } },
			{ TutorialManager.TutorialSteps.Turn_1_Step_6, new string[] { "Help" } },
			{ TutorialManager.TutorialSteps.Turn_1_Step_10, new string[] { "Fight Button" } },
			{ TutorialManager.TutorialSteps.Turn_2_Step_7, new string[] { "Enemy Party" } },
			{ TutorialManager.TutorialSteps.Turn_2_Step_8, new string[] { "Fever" } },
			{ TutorialManager.TutorialSteps.Turn_3_Step_3, new string[] { "Player Party" } },
			{ TutorialManager.TutorialSteps.Turn_4_Step_1, new string[] { "Player Party" } },
			{ TutorialManager.TutorialSteps.Turn_4_Step_3, new string[] { "Fight Button" } },
			{ TutorialManager.TutorialSteps.Turn_4_Step_4, new string[] { "Enemy Party" } },
			{ TutorialManager.TutorialSteps.Turn_4_Step_5, new string[0] }
		};

		private int nextStep = 0;

		void Awake()
		{
			MessageManager.Instance.RegisterListener(new Listener(TutorialManager.MSG_RunStep, gameObject, "RunStep"));
		}

		void OnDestroy()
		{
			MessageManager.Instance.RemoveListener(TutorialManager.MSG_RunStep, gameObject);
		}

		private void RunStep(ObjectMessage m)
		{
			TutorialManager.TutorialSteps step = (TutorialManager.TutorialSteps)m.obj;
			if ((int)step != nextStep && step != TutorialManager.TutorialSteps.Turn_4_Step_5)
			{
				return;
			}
			nextStep = (int)step + 1;

			tutorialScenarioController.SetDialog(("battle_tutorial_" + step).Localize());
			tutorialUIController.SetComponentsHighLight(highLights[step]);

			switch (step)
			{
				case TutorialManager.TutorialSteps.Turn_1_Step_6:
					tutorialUIController.battleHelpView.DisplayBattleHelp(BattleHelpView.InfoType.TutorialElementRules, true);
					break;
				case TutorialManager.TutorialSteps.Turn_1_Step_10:
					tutorialUIController.battleHelpView.DisplayBattleHelp(BattleHelpView.InfoType.TutorialElementRules, false);
					break;
				case TutorialManager.TutorialSteps.Turn_4_Step_5:
					VELNELIX.GAME.isFinishedTutorial = true;
					Application.LoadLevel("sc_tutorial");
					break;
			}
		}
	}
}
