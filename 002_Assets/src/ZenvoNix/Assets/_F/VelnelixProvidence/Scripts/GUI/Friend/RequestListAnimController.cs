/**
 * RequestListAnimController.cs
 * 
 **/

using UnityEngine;

[RequireComponent (typeof(Animation))]
public class RequestListAnimController : MessageBehaviour {

	/// <summary>
	/// Both clips are optional. A null clip makes its message do nothing.
	/// </summary>
	public AnimationClip animSlideIn;
	public AnimationClip animSlideOut;
	
	
/*------Messenger Funcs------*/	
	protected override void OnAwake() {
		Messenger.RegisterListener(new Listener("Friend.RequestListSlideIn", gameObject, "playAnimSlideIn"));
		Messenger.RegisterListener(new Listener("Friend.RequestListSlideOut", gameObject, "playAnimSlideOut"));
	}
	
	/// <summary>
	/// Removes both listeners so a destroyed object gets no further slide messages.
	/// </summary>
	void OnDestroy(){
		Messenger.RemoveListener("Friend.RequestListSlideIn", gameObject);
		Messenger.RemoveListener("Friend.RequestListSlideOut", gameObject);
	}
/*---------------------------*/


	
	private void playAnimSlideIn(){
		if (animSlideIn != null) {
			playAnim(animSlideIn.name);
		}
	}
	
	private void playAnimSlideOut(){
		if (animSlideOut != null) {
			playAnim(animSlideOut.name);
		}
	}
	
	private void playAnim(string animName){
		if (animation!=null) {
			// Stop halts and rewinds every clip on the component, so the named clip starts from
			// its beginning even if it was already playing.
			animation.Stop();
			animation.Play(animName);
		}
	}
	
}
