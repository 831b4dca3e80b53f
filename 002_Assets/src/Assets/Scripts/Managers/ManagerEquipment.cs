/*
 * Plays the panel enter or exit animation when Equipment.AnimPanelEnter or Equipment.AnimPanelExit
 * arrives, and removes both listeners when the object is destroyed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animation))]
public class ManagerEquipment : MessageBehaviour
{
	public AnimationClip enterAnimationClip;
	public AnimationClip exitAnimationClip;
	
	protected override void OnAwake ()
	{
		Messenger.RegisterListener(new Listener("Equipment.AnimPanelEnter", this.gameObject, "animPanelEnter"));
		Messenger.RegisterListener(new Listener("Equipment.AnimPanelExit", this.gameObject, "animPanelExit"));
	}
	void OnDestroy(){
        Messenger.RemoveListener("Equipment.AnimPanelEnter",  this.gameObject) ;
        Messenger.RemoveListener("Equipment.AnimPanelExit", this.gameObject) ;

    }

    
	void Start () {
	}

	IEnumerator animPanelEnter(Message m){
		yield return StartCoroutine( playAnim (enterAnimationClip) );
	}
	
	IEnumerator animPanelExit(Message m){
		yield return StartCoroutine( playAnim (exitAnimationClip) );
	}
	
	/// <summary>
	/// Ends at once if the clip is null or Animation.Play returns false, as it does when the clip
	/// is not on this object's Animation. Otherwise it waits for the clip's length, so a caller
	/// yielding on it resumes when the animation ends.
	/// </summary>
	IEnumerator playAnim(AnimationClip animClip){
		if (animClip == null) {
			yield break;
		}
		bool isPlayable = this.animation.Play (animClip.name);
		
		if (!isPlayable) {
		  yield break;	
		}
		
		yield return new WaitForSeconds (animClip.length);
	}
 
}
