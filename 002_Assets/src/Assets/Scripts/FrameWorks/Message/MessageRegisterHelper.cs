using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Create a message helper class. Helper class can only work on single MessageManager for better performance.
/// This helper will help auto unregister all message listeners by one line code 
/// </summary>
public class MessageRegisterHelper {
	private MessageManager messageMgr;
	private List<Listener> listListeners = new List<Listener>();
	
	public MessageRegisterHelper(MessageManager messageMgr = null)
	{
		if(messageMgr == null) messageMgr = MessageManager.Instance;
		this.messageMgr = messageMgr;
	}
	
	/// <summary>
	/// A null listener is skipped, and nothing is registered when no manager was available.
	/// </summary>
	public void register(Listener listener)
	{
		if(messageMgr == null) return;
		
		if(listener != null) {
			listListeners.Add(listener);
			messageMgr.RegisterListener(listener);
		}
	}
	
	/// <summary>
	/// Removes by name and object, so other listeners on the same object for those names are
	/// removed too. The tracked list is kept, so a second call repeats the same removals.
	/// </summary>
	public void unregisterAll()
	{
		if(messageMgr == null) return;
		foreach(Listener l in listListeners) {
			messageMgr.RemoveListener(l.ListenFor, l.ForwardToObject);
		}
	}
}
