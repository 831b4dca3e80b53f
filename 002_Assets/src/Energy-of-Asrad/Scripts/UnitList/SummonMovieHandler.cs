/*
 * Plays the default clip of the GameObject's legacy Animation component, either when
 * "Summon.PlaySummonMovie" arrives or when play() is called directly.
 */
using UnityEngine;

public class SummonMovieHandler : MessageBehaviour {
    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("Summon.PlaySummonMovie", gameObject, "playMovie"));
    }
    
    private void OnDestroy()
    {
        Messenger.RemoveListener("Summon.PlaySummonMovie", gameObject);
    }

    public void playMovie(Message m)
    {
        animation.Play();
    }

    public void play()
    {
        animation.Play();
    }
}
