/*
 * Lets a double-click skip the summon tweens on target, once, within 5 seconds of the last
 * "Summon.PlayGacha_Effect" message. Every UITweener on target gets delay 0 and is disabled, then
 * PlayAllTween is sent to its TweenMessageHandler.
 */
using UnityEngine;

public class SkipGachaEffect : MessageBehaviour
{
    public GameObject target;
    
    bool ifSendMessage = false;

    float startTime;

    void Start()
    {
        Messenger.RegisterListener(new Listener("Summon.PlayGacha_Effect", gameObject,
            (Message msg) =>{
                startTime = Time.realtimeSinceStartup;
            }));

        UIEventListener.Get(gameObject).onDoubleClick = (GameObject obj) => {

            if (ifSendMessage == true)
                return;

            // For example, with the message at 100.0 s and a double-click at 103.2 s, 3.2 is not
            // over 5, so the skip goes ahead.
            if(Time.realtimeSinceStartup - startTime > 5)
                return;

            if (target == null)
            {
                Debug.LogError("Target is null");
                return;
            }

            UITweener [] tweens = target.GetComponents<UITweener>();

            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].delay = 0;
                tweens[i].enabled = false;
            }

            target.GetComponent<TweenMessageHandler>().SendMessage("PlayAllTween");

            ifSendMessage = true;
        };
    }
}
