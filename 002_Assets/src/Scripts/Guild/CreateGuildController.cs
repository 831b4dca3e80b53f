/*
 * Subscribes this object to the CreateGuild.Search and CreateGuild.Create messages on awake and
 * removes both on destroy. The two handlers take the message but do nothing with it.
 */
using UnityEngine;

public class CreateGuildController : MessageBehaviour {
	
	/********************************************************
	 * functions override from parent
	 */
	protected override void OnAwake()
	{
		registerListener();
	}
	
	/********************************************************
	 * functions/events of MonoBehaviour
	 */
	void OnDestroy()
	{
		unregisterListener();
	}
	
	void registerListener()
	{
		// Each listener pairs a message name with this object and a handler method name, and
		// removal is keyed on the same name and object.
		Messenger.RegisterListener( new Listener( "CreateGuild.Search", gameObject, "searchOnClick" ) );
		Messenger.RegisterListener( new Listener( "CreateGuild.Create", gameObject, "createOnClick" ) );
	}
	
	void unregisterListener()
	{
		Messenger.RemoveListener( "CreateGuild.Search", gameObject );
		Messenger.RemoveListener( "CreateGuild.Create", gameObject );
	}
	
	// use this for initialization
	void Start () {
	
	}
	
	// update is called once per frame
	void Update () {
	
	}
	
	void searchOnClick( Message m )
	{
		
	}
	
	void createOnClick( Message m )
	{
		
	}
}
