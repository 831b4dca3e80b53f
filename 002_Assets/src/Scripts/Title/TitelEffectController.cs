/*
 * Plays the attached Animation when TitleScreen.TouchedTitleScreen arrives; the clip is stopped in
 * Start, and the listener exists only while the component is enabled.
 */
using System.Collections;

using UnityEngine;

[RequireComponent(typeof(Animation))]
public class TitelEffectController : MessageBehaviour
{
    public Animation anim;

    // Use this for initialization
    private void Start()
    {
        anim = this.gameObject.GetComponent<Animation>();
        anim.Stop();
    }

    private void OnEnable()
    {
        Messenger.RegisterListener(new Listener("TitleScreen.TouchedTitleScreen", gameObject, "listener"));
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("TitleScreen.TouchedTitleScreen", gameObject);
    }

    private IEnumerator listener()
    {
        // anim is null until Start or the inspector sets it, in which case the message is ignored.
        if (anim == null)
            yield break;

        anim.Play();
    }
}
