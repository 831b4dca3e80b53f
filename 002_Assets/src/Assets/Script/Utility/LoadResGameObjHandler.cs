/*
 * Loads a GameObject from Resources when the message named messageName arrives, listening only
 * while this component is enabled; subclasses override hdrMessage to act once the load is done.
 */
using UnityEngine;

public class LoadResGameObjHandler : MessageOptionBaseHandler {
	
	public string resFilePath;
	
	protected ResGameObjLoader resGameObjLoader;
	
	protected override void OnAwake() {
		base.OnAwake();
		
		resGameObjLoader = new ResGameObjLoader();
		// The path is copied once at awake, so later changes to resFilePath do not reach the
		// loader.
		resGameObjLoader.resFilePath = resFilePath;
	}
	
	// Use this for initialization
	protected virtual void OnEnable () {
		registerListener();
	}
	
	protected virtual void OnDisable() {
		unregisterListener();
	}
	
	
	protected virtual void registerListener() {
		Messenger.RegisterListener(new Listener(messageName, gameObject, new Listener.Callback(hdrMessage)));
	}
	
	protected virtual void unregisterListener() {
		Messenger.RemoveListener(this.messageName, this.gameObject);
	}
	
	
	protected virtual void hdrMessage(Message msg) {
		StartCoroutine(resGameObjLoader.LoadGameObjFromRes());
	}
}
