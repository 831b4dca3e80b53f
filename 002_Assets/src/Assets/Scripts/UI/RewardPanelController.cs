/*
 * Fades the reward panel when BattlePvp.PvpPartySelectReward arrives: true sets full opacity and
 * fades out, and false sets zero and fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(UIPanel))]
public class RewardPanelController : MessageBehaviour
{
    private UIPanel panel;
    
    // Use this for initialization
    private void Start()
    {
        panel = gameObject.GetComponent<UIPanel>();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void OnEnable()
    {
        Messenger.RegisterListener(new Listener("BattlePvp.PvpPartySelectReward", gameObject, "listionReward"));
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("BattlePvp.PvpPartySelectReward", gameObject);
    }

    private void listionReward(ObjectMessage msg)
    {
        bool bl_show = (bool)msg.obj;
        if (bl_show)
        {
            panel.alpha = 1;
            // Coroutines started by name can be stopped by name, so the opposite fade is cancelled
            // before this one begins.
            StopCoroutine("animationShow");
            StartCoroutine("animationHide");
        }
        else
        {
            panel.alpha = 0;
            StopCoroutine("animationHide");
            StartCoroutine("animationShow");
        }
    }

    private IEnumerator animationShow()
    {
        yield return 0;

        // Each step changes alpha by 0.1 every 0.05 seconds, so a full fade takes about half a
        // second.
        while (panel.alpha != 1)
        {
            panel.alpha += 0.1f;

            yield return new WaitForSeconds(0.05f);
        }
    }

    private IEnumerator animationHide()
    {
        yield return 0;

        while (panel.alpha != 0)
        {
            panel.alpha -= 0.1f;

            yield return new WaitForSeconds(0.05f);
        }
    }
}
