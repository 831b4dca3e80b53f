/*
 * Character-registration scenario built on TitleScenarioManager: two localized dialog lines of 1
 * second each and a 1-second fade of scenarioObject's parent, advanced by
 * TitleScreen.RegisterMegamiPlayScenario or by the base class's timers. Once the first line is
 * triggered, the second follows 3 seconds later, the fade 3 seconds after that, and the base hides
 * scenarioObject 1 second later.
 */
using UnityEngine;

public class RegisterMegamiScenarioManager : TitleScenarioManager
{
    protected override void OnAwake()
    {
        // Registered before base.OnAwake, which builds the steps; currentStep is the base class's
        // static counter, shared with any other subclass.
        Messenger.RegisterListener(new Listener("TitleScreen.RegisterMegamiPlayScenario", gameObject, "playTutorial"));
        base.OnAwake();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("TitleScreen.RegisterMegamiPlayScenario", gameObject);
    }

    protected override void generateTutorials()
    {
        int MISSION_ID_INDEX = 2;
        for (int id = 0; id < MISSION_ID_INDEX; id++)
        {
            string translationKey = "register_megami_scenario_" + id;
            addScenario(Localization.instance.Get(translationKey));
        }
        ObmeRioNGUITweenAlphaParams actionResult = new ObmeRioNGUITweenAlphaParams();
        {
            actionResult.action = "ObmeRioNGUITweenAlpha";
            actionResult.from = 1;
            actionResult.to = 0;
            actionResult.waitForSeconds = actionResult.duration = 1;
            actionResult.targets.Add(scenarioObject.transform.parent.gameObject);
            scenarios.Add(actionResult);
        }
    }

    private void addScenario(string dialog)
    {
        ObmeRioSetTitleScenarioContentParams param = new ObmeRioSetTitleScenarioContentParams();
        {
            param.action = "ObmeRioSetTitleScenarioContent";
            param.dialog = dialog;
            param.targets.Add(scenarioObject);
            param.waitForSeconds = 0.0f;
            param.duration = 1f;
            scenarios.Add(param);
        }
    }

    private void tutorialFinished()
    {
        Messenger.SendToListeners(new Message("TitleScreen.RegisterMegamiScenarioFinished",string.Empty));
    }
}
