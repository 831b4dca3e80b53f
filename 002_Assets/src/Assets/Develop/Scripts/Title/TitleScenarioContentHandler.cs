/*
 * Shows one scenario line: resets the parent OpeningDialogController's finished flag, sets the
 * label text and attaches a label tween lasting half the action duration, e.g. 1 second for a
 * duration of 2.
 */
using UnityEngine;

public class TitleScenarioContentHandler : MessageBehaviour {
    public UILabel dialogLabel;

    public void setScenarioContent(ObmeRioSetTitleScenarioContentParams scenarioParams)
    {
        var dialog = scenarioParams.dialog;

        OpeningDialogController parentController = dialogLabel.transform.parent.GetComponent<OpeningDialogController>();
        parentController.initDialogStatus();

        dialogLabel.text = string.Format(dialog);

        var component = dialogLabel.gameObject.AddComponent<VelnelixLabelTweenEffect>();
        component.duringTime = scenarioParams.duration / 2;
    }
}
