/*
 * Builds a short scenario: two dialog steps, the first naming a character chosen by an earlier
 * message, then a one-second fade of the scenario object from opaque to transparent. Each step is
 * appended to scenarios in order.
 */
using UnityEngine;

namespace ObmeRio.Register{
	public class UnitGetScenario : RegisterScenarioBase {
		private int characterInt;
		public UnitGetScenario() {
		}
		void SetFirstCharacter(Message m){
			// Must run before AddProcedure; otherwise characterInt stays 0 and the name key
			// becomes default_megami_name_0.
			characterInt = int.Parse(m.MessageValue);
		}
		protected override void AddProcedure(){
			string tmpDialog = Localization.instance.Get("register_unit_get_scenario_0");
			string characterStr = Localization.instance.Get("default_megami_name_"+characterInt);
		    tmpDialog = string.Format(tmpDialog, characterStr);
		    AddScenarioProcedure(tmpDialog);
		    AddScenarioProcedure(Localization.instance.Get("register_unit_get_scenario_1"));
			ObmeRioNGUITweenAlphaParams tmpA = new ObmeRioNGUITweenAlphaParams();
			tmpA.action = "ObmeRioNGUITweenAlpha";
			tmpA.targets.Add(scenarioObject);
			tmpA.from = 1;
			tmpA.to= 0;
			tmpA.duration = tmpA.waitForSeconds =1;
			scenarios.Add(tmpA);
		}
		private void AddScenarioProcedure(string dialog){
			ObmeRioSetTitleScenarioContentParams tmpScenarioParams = new ObmeRioSetTitleScenarioContentParams();
			tmpScenarioParams.action = "ObmeRioSetTitleScenarioContent";
			tmpScenarioParams.dialog = dialog;
			tmpScenarioParams.targets.Add(scenarioObject);
			tmpScenarioParams.duration = tmpScenarioParams.waitForSeconds = 1;
			scenarios.Add(tmpScenarioParams);
		}
	} 
}
