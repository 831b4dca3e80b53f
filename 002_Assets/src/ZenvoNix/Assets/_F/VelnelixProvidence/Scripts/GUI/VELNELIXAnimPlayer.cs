using UnityEngine;

public class VELNELIXAnimPlayer {
	
	private Animation anim;
	
	public VELNELIXAnimPlayer(Animation anim){
		this.anim = anim;
	}
	
	public void play(AnimationClip clip, bool reverse, bool ignoreTimeScale){
		if (clip == null) {
			return;
		}
		
		if (anim.GetClip(clip.name) == null) {
			anim.AddClip(clip, clip.name);
		}
		
		AnimationState state = anim[clip.name];
		float speed = reverse ? -1f : 1f;
		if (ignoreTimeScale && Time.timeScale > 0f) {
			speed /= Time.timeScale;
		}
		state.speed = speed;
		state.time = reverse ? state.length : 0f;
		anim.Play(clip.name);
	}
}
