/*
 * On wake, dispatches one ObmeRioSetScenarioContent action showing the localized download_tip_1
 * text with a performer image, and plays a voice clip. Performer and voice are picked at random
 * from the PerformerInfo components on this object; with none, the default performer is used and
 * no sound plays.
 */
using System;

using UnityEngine;

public class DownloadTipManager : MessageBehaviour
{
    public GameObject scenarioObject;
    public ObmeRioDispatcher actionDispatcher;
    public string defaultPerformer = "tutorial_performer_mui";

    private ObmeRioSetScenarioContentParams CreateActionParams(string imageName)
    {
     	// targets = { scenarioObject } calls Add on the existing targets list rather than
     	// replacing it.
     	return new ObmeRioSetScenarioContentParams()
        {
            action = "ObmeRioSetScenarioContent",
	        performerImage = ((!String.IsNullOrEmpty(imageName)) ? imageName : defaultPerformer),
	        dialog = Localization.instance.Get("download_tip_1"),
            targets = { scenarioObject }
        };
    }

    protected override void OnAwake()
    {
        string imageName = null;
        AudioClip voice = null;
        PerformerInfo[] components = GetComponents<PerformerInfo>();
        if (components != null && components.Length > 0)
        {
            // Range with int arguments excludes the upper bound, so the index is 0 to Length - 1.
            int length = UnityEngine.Random.Range(0, components.Length);
            PerformerInfo performerInfo = components[length];
            imageName = performerInfo.ImageName;
            // With both clips, Range(0, 2) yields 0 or 1 for an even choice; with only one, that
            // clip is used.
            if (performerInfo.Voice1 != null && performerInfo.Voice2 != null)
            {
                int choice = UnityEngine.Random.Range(0, 2);
                if (choice == 0)
                {
                    voice = performerInfo.Voice1;
                }
                else
                {
                    voice = performerInfo.Voice2;
                }
            }
            else if (performerInfo.Voice1 != null)
            {
                voice = performerInfo.Voice1;
            }
            else if (performerInfo.Voice2 != null)
            {
                voice = performerInfo.Voice2;
            }
        }
        ObmeRioSetScenarioContentParams @param = this.CreateActionParams(imageName);
        actionDispatcher.AddObmeRio(@param);
        // The stored Sound value defaults to 1 and is clamped, so 1.5 plays at 1.0.
        float volume = Mathf.Clamp(PlayerPrefs.GetFloat("Sound", 1f), 0f, 1f);
        AudioSource audioSource = base.gameObject.GetComponent<AudioSource>();
        if (voice != null)
        {
            audioSource.clip = voice;
            audioSource.volume = volume;
            audioSource.Play();
        }
    }
}
