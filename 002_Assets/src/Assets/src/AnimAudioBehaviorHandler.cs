/*
 * Plays the assigned AudioBehavior on Play, either immediately or after delay seconds that Update
 * checks each frame.
 */
using UnityEngine;

public class AnimAudioBehaviorHandler : MonoBehaviour {

	public int groupNo;
	
	public string groupDesc;
	
	public float delay;
	
	public AudioBehavior audioBehavior;
	
	protected bool running;
	
	protected float startedTime;
	
	void Update() {
		if (running) {
			if (Time.realtimeSinceStartup >= startedTime + delay) {
				PlayAudio();
				running = false;
			}
		}
	}

	public void Play() {
		// A zero or negative delay plays at once without starting the timer.
		if (delay <= 0) {
			PlayAudio();
			return;
		}
		running = true;
		startedTime = Time.realtimeSinceStartup;
	}	
	
	protected void PlayAudio() {
		if (audioBehavior != null) {
			audioBehavior.Execute();
		}
	}
}
