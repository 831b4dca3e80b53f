/*
 * Runs the opening story: it builds six localized dialog steps plus a final fade, plays the first
 * on Start and advances either when QuestStory.PlayScenario arrives or automatically after each
 * step's duration plus 2 seconds. Once the fade has been dispatched it waits its duration and
 * loads sc_register.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class OpeningScenarioManager : MessageBehaviour
{
    public GameObject scenarioObject;
    public ObmeRioDispatcher actionDispatcher;

    private List<ObmeRioParams> tutorials = new List<ObmeRioParams>();

    /// <summary>
    /// Static and never reset here, so it keeps counting across scene loads; once it reaches the
    /// step count, playTutorial does nothing.
    /// </summary>
    public static int currentStep { get; set; }

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("QuestStory.PlayScenario", gameObject, "playTutorial"));

        generateTutorials();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("QuestStory.PlayScenario", gameObject);
    }

    void Start()
    {
        playTutorial(null);
    }

    private void playTutorial(Message m)
    {
        if (currentStep >= tutorials.Count)
            return;

        var param = tutorials[currentStep];

        actionDispatcher.AddObmeRio(tutorials[currentStep]);
        currentStep++;

        // Cancels the pending automatic advance, so a step started by a message does not also get
        // started by the timer.
        StopAllCoroutines();

        if (currentStep >= tutorials.Count)
            StartCoroutine(waitForNextScene(param));
        else
            StartCoroutine(waitForNextScenario(param));
    }

    IEnumerator waitForNextScenario(ObmeRioParams param)
    {
        yield return new WaitForSeconds(param.duration + 2f);
        playTutorial(null);
    }

    IEnumerator waitForNextScene(ObmeRioParams param)
    {
        yield return new WaitForSeconds(param.duration);
        tutorialFinished();
    }

    private void generateTutorials()
    {
        // With no clicks: dialogs at 0, 4, 8, 12, 16 and 20 seconds, the fade at 24 and the scene
        // change at 25.
        int MISSION_ID_INDEX = 6;
        for (int id = 0; id < MISSION_ID_INDEX; id++)
        {
            string translationKey = "opening_scenario_" + id;
            addScenario(Localization.instance.Get(translationKey));
        }

        ObmeRioNGUITweenAlphaParams actionResult = new ObmeRioNGUITweenAlphaParams();
        {
            actionResult.action = "ObmeRioNGUITweenAlpha";
            actionResult.from = 1;
            actionResult.to = 0;
            actionResult.waitForSeconds = actionResult.duration = 1;
            // Fades the parent of scenarioObject from alpha 1 to 0 over 1 second.
            actionResult.targets.Add(scenarioObject.transform.parent.gameObject);
            tutorials.Add(actionResult);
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
            param.duration = 2f;
            tutorials.Add(param);
        }
    }

    private void tutorialFinished()
    {
        Application.LoadLevel("sc_register");
    }
}
