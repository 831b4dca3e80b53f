/*
 * Base for scripted title sequences: subclasses fill scenarios in generateTutorials during
 * OnAwake, and each playTutorial call dispatches the next entry, then schedules either the
 * following one after its duration plus 2 seconds or scenarioFinished after the last one's
 * duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public abstract class TitleScenarioManager : MessageBehaviour
{
    /// <summary>
    /// Static, so the step index is shared by every subclass and outlives the object; it is never
    /// reset here.
    /// </summary>
    protected static int currentStep { get; set; }

    public GameObject scenarioObject;
    public ObmeRioDispatcher actionDispatcher;

    protected List<ObmeRioParams> scenarios = new List<ObmeRioParams>();

    protected override void OnAwake()
    {
        base.OnAwake();

        generateTutorials();
    }

    protected void playTutorial(Message m)
    {
        if (currentStep >= scenarios.Count)
            return;

        scenarioObject.SetActive(true);

        var param = scenarios[currentStep];

        actionDispatcher.AddObmeRio(scenarios[currentStep]);
        currentStep++;

        StopAllCoroutines();

        if (currentStep >= scenarios.Count)
            StartCoroutine(waitToFinished(param));
        else
            StartCoroutine(waitForNextScenario(param));
    }

    protected virtual void scenarioFinished()
    {
        scenarioObject.SetActive(false);
    }

    IEnumerator waitForNextScenario(ObmeRioParams param)
    {
        yield return new WaitForSeconds(param.duration + 2f);
        playTutorial(null);
    }

    IEnumerator waitToFinished(ObmeRioParams param)
    {
        yield return new WaitForSeconds(param.duration);
        scenarioFinished();
    }

    protected abstract void generateTutorials();
}
