/*
 * Loads the texture named in the message value from Resources, using the configured image folder,
 * and applies it to the UITexture. An empty name clears the texture.
 */
using UnityEngine;

[RequireComponent (typeof(UITexture))]
public class TextureMessageHandler : MessageOptionBaseHandler {
	
	private UITexture uiTexture;
	protected string resourcePath;
	
	public bool makePixelPerfect;
	
	public Vector3 scale = Vector3.one;
	
	protected override void OnAwake(){
		Messenger.RegisterListener(new Listener(messageName, gameObject, "changeTexture"));
		
		resourcePath = Constants.ResourcePath.ImagePath;
	}
	
	private void Start () {
		// uiTexture is set here, so messages that arrive before Start only log a warning.
		uiTexture = GetComponent<UITexture>();
	}
	
	protected void changeTexture(Message m){
		if (uiTexture == null) {
			Debug.LogWarning("Could not found UITexture");
			return;
		}
		
		string imageName = m.MessageValue;
		if (string.IsNullOrEmpty(imageName)) {
			uiTexture.mainTexture = null;
			return;
		}
			
		// If no such resource exists, Resources.Load returns null and the texture is cleared.
		uiTexture.mainTexture = Resources.Load(resourcePath + imageName) as Texture2D;
		if (makePixelPerfect) {
			uiTexture.MakePixelPerfect();
		}
		
		// scale is applied again after each load.
		transform.localScale = scale;
	}
}
