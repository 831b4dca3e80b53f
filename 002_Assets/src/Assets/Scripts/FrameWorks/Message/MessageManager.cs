/*
 * A name-keyed publish/subscribe system for GameObjects. A Listener pairs a message name and a
 * target GameObject with either a callback or a method name. MessageManager keeps a list of
 * listeners per name, and SendToListeners dispatches a Message by its MessageName to a listener's
 * callback, or through Unity's SendMessage when no callback is set. MessageBehaviour fetches the
 * singleton in Awake so subclasses can use Messenger from OnAwake on. The static
 * Register/Remove/Send helpers all go through Instance, which finds or creates the manager on
 * demand.
 */
using UnityEngine;
using System.Collections.Generic;

public class Message
{
	/// <summary>
	/// SendToListeners never calls this; it only travels with the message for the receiver.
	/// </summary>
	public delegate void Callback();
    
    public Message(GameObject source, string msgName, string msgValue = "")
    {
        this.MessageSource = source;
        this.MessageName = msgName;
        this.MessageValue = msgValue;
    }
	
	/// <summary>
	/// MessageSource stays null with this constructor.
	/// </summary>
	public Message(string msgName, string msgValue = "")
	{
		this.MessageName = msgName;
		this.MessageValue = msgValue;
	}
	
	public Message(string msgName, string msgValue, Callback cb)
	{
		this.MessageName = msgName;
		this.MessageValue = msgValue;
		this.callback = cb;	
	}
	
	public GameObject MessageSource {get;set;}
	public string MessageName {get;set;}
	public string MessageValue {get;set;}
	
	public Callback callback;
	
}

public class Listener
{
	public delegate void Callback(Message msg);
	
	/// <summary>
	/// Method-name form: the target receives the Message through SendMessage.
	/// </summary>
	public Listener(string lf, GameObject fo, string fm)
	{
		ListenFor = lf;
		ForwardToObject = fo;
		ForwardToMethod = fm;
	}

	/// <summary>
	/// Callback form: the callback is invoked directly and takes precedence over any method name.
	/// </summary>
	public Listener(string lf, GameObject fo, Listener.Callback cb)
	{
		ListenFor = lf;
		ForwardToObject = fo;
		callback = cb;
	}

	public string ListenFor;
	public GameObject ForwardToObject;
	public string ForwardToMethod;
	
	public Callback callback;
}

public class MessageBehaviour : MonoBehaviour
{
	protected MessageManager Messenger;
	
	/// <summary>
	/// Sets Messenger before OnAwake runs, so subclasses override OnAwake rather than Awake.
	/// </summary>
	protected void Awake()
	{
		Messenger = MessageManager.Instance;
		OnAwake();
	}
	
	protected virtual void OnAwake()
	{
	}
}

public class MessageManager : MonoBehaviour {
    
	#region static members
	
    private static MessageManager mInstance = null;
    private static bool isShuttingDown = false;
	
	/// <summary>
	/// Returns null once quitting has begun, so late OnDestroy calls do not create a new manager.
	/// Otherwise it returns an existing scene instance, or adds one to a new "_GlobalComponent"
	/// object passed to DaemonManager.Add.
	/// </summary>
	public static MessageManager Instance
	{
		get
		{
			if ( isShuttingDown )
			{
				return null;
			}
			
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(MessageManager)) as MessageManager;
				
				
				if (mInstance == null)
				{
				 	var globalObj = new GameObject("_GlobalComponent");
                    DaemonManager.Add(globalObj);
					mInstance = globalObj.AddComponent<MessageManager>();
				}
			}
         	
			return mInstance;
		}
	}
	
    #endregion
    
	#region member functions
	
    private void OnApplicationQuit()
    {
        MessageManager.isShuttingDown = true;
        PlayerPrefs.Save();
    }
    
	/// <summary>
	/// Duplicates are not checked: registering the same target twice means it is called twice per
	/// send.
	/// </summary>
	public void RegisterListener(Listener l)
	{
		if(!listeners.ContainsKey(l.ListenFor))
			listeners[l.ListenFor] = new List<Listener>();

		listeners[l.ListenFor].Add(l);
	}
	
	void showAllListeners()
	{
		foreach(string key in listeners.Keys)
		{
			Debug.Log(key + ", Count: " + listeners[key].Count);
		}
	}
	
	/// <summary>
	/// A null receiver broadcasts to every listener of the name. Otherwise only listeners whose
	/// target has the receiver's instance ID are called.
	/// </summary>
	public void SendToListeners(Message m, GameObject receiver = null)
	{
		if(!listeners.ContainsKey(m.MessageName)) {

			return;
		}
		
		// Iterates over a copy because the loop may remove entries, and callbacks may register or
		// remove listeners.
		List<Listener> listenerCopy = new List<Listener>(listeners[m.MessageName]);

		foreach(Listener l in listenerCopy) {
			// Unity's == reports destroyed objects as null, so listeners whose target is gone are
			// dropped, along with the name's entry once its list is empty.
			if(l.ForwardToObject == null) {
				listeners[m.MessageName].Remove(l);
				
				if(listeners[m.MessageName].Count == 0)
					listeners.Remove(m.MessageName);
				
				Debug.LogWarning("The listener ForwardToObject is null , remove listener ");
				continue;
			}
			
			// Could be many listeners on same message, but should only call the one we want
			if(receiver != null && receiver.GetInstanceID() != l.ForwardToObject.GetInstanceID()) {
				continue;
			}
			
			if(l.callback != null) {
				l.callback(m);

				continue;
			}
			l.ForwardToObject.SendMessage(l.ForwardToMethod, m, SendMessageOptions.DontRequireReceiver);

		}
	}

	// For forwarding message handler only to remove listener with the gameObject
	public void RemoveListener(string MessageName, GameObject forwardObject)
	{
		// Removes every listener of that name targeting forwardObject, comparing instance IDs. An
		// unknown name is a no-op.
		if(!listeners.ContainsKey(MessageName)) {
			return;
		}
		
		List<Listener> listenerCopyList = new List<Listener>(listeners[MessageName]);

		foreach(Listener listener in listenerCopyList) {
			if(listener.ForwardToObject.GetInstanceID() == forwardObject.GetInstanceID()) {
				listeners[MessageName].Remove(listener);
			}
		}
		
		if(listeners[MessageName].Count == 0)
			listeners.Remove(MessageName);
	}

    public static void Register(string msgName, GameObject gameObj, Listener.Callback callback)
    {
        MessageManager.Instance.RegisterListener( new Listener(msgName, gameObj, callback) );
    }

    public static void Remove(string msgName, GameObject gameObj)
    {
		if(MessageManager.Instance != null)
        	MessageManager.Instance.RemoveListener(msgName, gameObj);

    }

    public static void Send(string msgName, string msgValue = "")
    {
        MessageManager.Instance.SendToListeners(new Message(msgName, msgValue));
    }

    public static void Send(string msgName, object data)
    {
        MessageManager.Instance.SendToListeners(new ObjectMessage(msgName, data));
    }
    
    #endregion
    
    #region member variables
    
	/// <summary>
	/// Message name mapped to its listeners, in registration order.
	/// </summary>
	private Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();
	
    #endregion
}
