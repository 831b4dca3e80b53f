/*
 * Switches the displayed content in response to messages that are bound in OnEnable and unbound in
 * OnDisable. Animated requests play the exit clip on the attached Animation, wait until it stops,
 * and then call changeScene. changeScene records history and passes the target to changeContent
 * for loading. A static list of previous content names, capped at ten, lets the last-scene request
 * step back, and notSaveHistory keeps that step out of the history.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handle leave animation of current scene and load new scene automatically
/// </summary>
[RequireComponent (typeof(Animation))]
public class SceneManager : MessageBehaviour {
	public AnimationClip contentSlideInClip;
	public AnimationClip exitAnimationClip;
	
	private MessageRegisterHelper 	msgRegister;
	private bool notSaveHistory = false;
	
	/// <summary>
	/// Static, so every SceneManager shares one history, and it persists across content loads.
	/// </summary>
	public static List<string> LoadedSceneHistory = new List<string>();
	
	protected void OnEnable()
	{
		msgRegister = new MessageRegisterHelper();

		// Each listener maps a message name to the handler method of that name on this object.
		msgRegister.register(new Listener("Scene.ChangeWithLeaveAnimation", gameObject, "changeSceneWithAnimation"));
		msgRegister.register(new Listener("Scene.ChangeLastWithLeaveAnimation", gameObject, "changeLastSceneWithAnimation"));
		msgRegister.register(new Listener("Scene.ChangeWithSave", gameObject, "changeSceneWithSave"));
		msgRegister.register(new Listener("Scene.PlaySceneLeaveAnimation", gameObject, "playExitAnimation"));
		msgRegister.register(new Listener("Scene.Change", gameObject, "changeScene"));
		msgRegister.register(new Listener("Scene.ChangeNotAddHistory", gameObject, "changeSceneNotAddHistory"));
	}
		
	protected void OnDisable()
	{
		if(msgRegister != null) {
			msgRegister.unregisterAll();
		}
	}
	
	// Load slide animation clip on Start
	protected void Start()
	{
		// A clip is added only when the Animation has none by that name, so PlayQueued can later
		// find it by name.
		if(contentSlideInClip != null && !animation.GetClip(contentSlideInClip.name))
			animation.AddClip(contentSlideInClip, contentSlideInClip.name);
		
		if(exitAnimationClip != null && !animation.GetClip(exitAnimationClip.name))
			animation.AddClip(exitAnimationClip, exitAnimationClip.name);
	}

	private IEnumerator changeSceneWithAnimation(Message m)
	{
		// A request for the content already shown does nothing, and no exit animation plays.
		if(CommonUIManager.currentContentName == m.MessageValue)
			yield break;

		// With no exit clip, or while another animation plays, this returns at once and the change
		// goes ahead without animation.
		yield return StartCoroutine(playExitAnimation(null));
		
		changeScene(new Message("", m.MessageValue));
	}
	
	private IEnumerator changeLastSceneWithAnimation(Message m)
	{
		if(LoadedSceneHistory.Count == 0)
			yield break;
		
		// Stops changeScene from recording the scene being left, so stepping back does not push it
		// again; changeScene clears the flag at its end.
		notSaveHistory = true;
		Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", LoadedSceneHistory[LoadedSceneHistory.Count - 1]));
		LoadedSceneHistory.RemoveAt(LoadedSceneHistory.Count - 1);

	}
	
	private IEnumerator playContentEnterAnimation(Message m)
	{
		if(contentSlideInClip == null || animation.isPlaying)
			yield break;
		
		// Start playing animation
		bool isPlayable = animation.PlayQueued(contentSlideInClip.name);
		if(!isPlayable)
			yield break;

		yield return StartCoroutine(WaitForAnimation(animation));

		// Force saving animation to last frame
		gameObject.SampleAnimation(contentSlideInClip, contentSlideInClip.length);
	}
	
	private IEnumerator playExitAnimation(Message m)
	{
		if(exitAnimationClip == null || animation.isPlaying)
			yield break;
		
		// Start playing animation
		bool isPlayable = animation.PlayQueued(exitAnimationClip.name);
		if(!isPlayable)
			yield break;

		yield return StartCoroutine(WaitForAnimation(animation));

		// Force saving animation to last frame
		gameObject.SampleAnimation(exitAnimationClip, exitAnimationClip.length);
	}
	
	private IEnumerator WaitForAnimation (Animation animation)
	{
	    // The do-while yields at least one frame before testing isPlaying, which gives the queued
	    // clip time to start.
	    do {
	        yield return null;
	    } while (animation.isPlaying);
	}
	
	// Just handle message
	private void changeSceneWithSave(Message m)
	{
		string sceneName = m.MessageValue;
		Messenger.SendToListeners(new Message ("Scene.LoadContent", sceneName));
	}
	
	private void changeScene(Message m)
	{
		// A request that arrives while any clip is playing is dropped.
		if(animation.isPlaying)
			return;
		
		string sceneName;
		
		sceneName = m.MessageValue;

		if(string.IsNullOrEmpty(CommonUIManager.currentContentName))
			CommonUIManager.currentContentName = sceneName;

		// Stores the content being left, or the target itself when no content was current yet.
		if(!notSaveHistory) {
			LoadedSceneHistory.Add(CommonUIManager.currentContentName);
		}
		
		// Caps the history at ten entries: the eleventh add removes the oldest entry, at index 0.
		if(LoadedSceneHistory.Count > 10) {
			LoadedSceneHistory.RemoveAt(0);
		}
		
		changeContent(sceneName);
		notSaveHistory = false;
	}
	
	private void changeSceneNotAddHistory(Message m)
	{
		string sceneName;
		
		sceneName = m.MessageValue;
		
		changeContent(sceneName);
	}
	
	private void changeContent(string contentName)
	{
		// Leaving sc_party for other content goes through the party editor's save message with the
		// target name; every other switch loads the content directly.
		if(CommonUIManager.currentContentName == "sc_party" && contentName != "sc_party")
			Messenger.SendToListeners(new Message("Party.Editor.SaveAndChangeScene", contentName));
		else
			Messenger.SendToListeners(new Message("Scene.LoadContent", contentName));
	}
}
