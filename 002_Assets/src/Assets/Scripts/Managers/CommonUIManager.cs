/*
 * Manages the shared top, bottom and common UI bars and the content scene loaded beneath them. On
 * awake it keeps the screen from sleeping and registers Scene.* listeners so other code can toggle
 * the bars or load content. It starts the APN token request when that component is present and
 * enabled, then loads the first content scene. Start broadcasts the profile and member data, and
 * the member data is sent again every minute. currentContentName is static, so the last loaded
 * content name can be read from anywhere.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerAccess;

public class CommonUIManager : MessageBehaviour
{
	public static string currentContentName { get; set; }
	
	public GameObject commonUI;
	public GameObject topUI;
	public GameObject bottomUI;
	private bool isReadNews = false;
	private string defaultContentName = "sc_top";
	
	public APIUpdateApnToken apiUpdateApnToken;


	protected override void OnAwake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (this.commonUI == null)
		{
			Debug.LogWarning("The common UI is not assigned to UI Controller.");
		}
		
		if (this.topUI == null) 
		{
			Debug.LogWarning("The top UI is not assigned to UI Controller.");
		}
		
		if (this.bottomUI == null) 
		{
			Debug.LogWarning("The bottom UI is not assigned to UI Controller.");
		}

		// isReadNews starts false and nothing here changes it, so the first content loaded is
		// sc_news rather than the default sc_top.
		CommonUIManager.currentContentName = isReadNews ? this.defaultContentName : "sc_news";

		DaemonManager.Add(this.gameObject);
		registerUIListeners();
		
		this.apiUpdateApnToken = gameObject.GetComponent<APIUpdateApnToken> ();
		
		if (this.apiUpdateApnToken != null && this.apiUpdateApnToken.enabled) {
			StartCoroutine(this.apiUpdateApnToken.request());
		}

		loadContent ();
	}


	void Start ()
	{
		Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.myProfileShow.item.member));
		Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.myProfileShow.item.guild));
		
		Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));

		// The first refresh comes after one second, and later refreshes come every sixty seconds.
		InvokeRepeating ("updateStamina", 1.0F, 60.0F);
	}

	void updateStamina(){
		Messenger.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
	}

	private void registerUIListeners ()
	{
		Messenger.RegisterListener(new Listener("Scene.CommonUIActive", this.gameObject, "setCommonUIEnabled"));
		Messenger.RegisterListener(new Listener("Scene.TopCommonUIActive", this.gameObject, "setTopUIEnabled"));
		Messenger.RegisterListener(new Listener("Scene.BottomCommonUIActive", this.gameObject, "setBottomUIEnabled"));
		Messenger.RegisterListener(new Listener("Scene.LoadContent", this.gameObject, "loadContent"));
        Messenger.RegisterListener(new Listener("Scene.AddSceneAsync", this.gameObject, "asyncLoadAddScene"));

	}

	private void setCommonUIEnabled(Message m)
	{ 
        //m.MessageValueはstring型、なのでbool.Parse関数でbool値に変換
		bool isActive = bool.Parse(m.MessageValue);
		// All three bars follow the one value, and turning them on also tells listeners to show
		// the top UI.
		this.commonUI.SetActive(isActive);
		this.bottomUI.SetActive(isActive);
		this.topUI.SetActive(isActive);

		if (isActive)
		{
			Messenger.SendToListeners(new Message("CommonUI.DisplayTopUI", "true"));
		}
	}
	
	private void setTopUIEnabled(Message m)
	{
		// bool.Parse accepts only true or false, in any case; any other value throws and leaves
		// the bar unchanged.
		bool isActive = bool.Parse(m.MessageValue);
		this.topUI.SetActive(isActive);
	}
	
	private void setBottomUIEnabled(Message m)
	{
		bool isActive = bool.Parse(m.MessageValue);
		this.bottomUI.SetActive(isActive);
	}
	
	/// <summary>
	/// OnAwake calls this with no message, which loads currentContentName as it stands. A
	/// Scene.LoadContent message first replaces the name with its value.
	/// </summary>
	private void loadContent (Message m = null)
	{
		
		if (m != null) {
			CommonUIManager.currentContentName = m.MessageValue;
		}
		GameObject content = GameObject.Find("/Content");
		
		//before loading content, unload former content.
		if (content != null)
		{
			// Destroy takes effect at the end of the frame, so the old content is deactivated
			// first to hide it at once.
			content.SetActive(false);
			GameObject.Destroy(content);
		}
	
		Debug.Log("LoadContent. contentName=" + CommonUIManager.currentContentName);
		Application.backgroundLoadingPriority = ThreadPriority.High;
		AsyncOperation ao = Application.LoadLevelAdditiveAsync (CommonUIManager.currentContentName);              
		Application.backgroundLoadingPriority = ThreadPriority.Normal;
		StartCoroutine (WaitNextScene (ao));
	}
	
	private void asyncLoadAddScene (Message m)
	{
		Debug.Log("AddSceneAsync. sceneName=" + m.MessageValue);
		// Adds the scene without removing the current content, without waiting for it and without
		// sending follow-up messages.
		Application.LoadLevelAdditiveAsync (m.MessageValue);
	}
	
	private IEnumerator WaitNextScene (AsyncOperation cro)
	{  
        // Yielding the AsyncOperation resumes only after the scene has loaded, so the viewport
        // messages reach the new scene's listeners, with SetupViewport sent before
        // AfterSetupViewport.
        yield return cro;  
		MessageManager.Instance.SendToListeners (new Message("UnitList.SetupViewport", string.Empty), null);
		MessageManager.Instance.SendToListeners (new Message("UnitList.AfterSetupViewport", string.Empty), null);
	} 

}
