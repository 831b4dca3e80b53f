/*
 * Requests another player's profile by member ID and saves the raw reply under the
 * DataPersonProfile storage key. CreateRequest builds a throwaway GameObject whose Start sends the
 * request, and it records the ID as ProfileViewControl.currentFriendID. On success such instances
 * broadcast Profile.Display with ifShow and destroy themselves. Failure shows a not-found notice
 * for 1.5 seconds and leaves the object in place.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Newtonsoft.Json;

using Velnelix;
using Velnelix.Settings;

public class PersonProfile : BaseRequest
{
    private enum EnumParams
    {
        person_id
    }
	
	public string member_ID;
    public bool ifDeleteInSuccess;
    public bool ifShow;
	bool _success;

	public bool success {
		get { return _success; }
		private set { this._success = value; }
	}

	public static void CreateRequest (string member_ID_,bool ifShow_)
    {
        GameObject tmp = new GameObject ();
        PersonProfile comp = tmp.AddComponent<PersonProfile> ();
        comp.ifDeleteInSuccess = true;
        comp.member_ID = member_ID_;
        comp.ifShow = ifShow_;

        ProfileViewControl .currentFriendID =member_ID_ ;
        
    }

	/// <summary>
	/// This class never fills data; the reply goes only to local storage.
	/// </summary>
	public DataPersonProfile data;
	public void Start ()
	{

        // ifDeleteInSuccess also marks a CreateRequest instance, so other instances do nothing on
        // Start.
        if (!ifDeleteInSuccess) return;
        StartCoroutine(sendRequest(member_ID));
	}
	
	protected override IEnumerator sendRequest (params object[] args)
	{

		this.success = false;

        string url=string.Format(Velnelix.Settings.URL.getPERSON_PROFILE(), args[0].ToString());
        initRequest(url, null, Timeout);
		 
		yield return StartCoroutine (wwwRequest ());
	}  

	protected override void succeedCallBack (ResponseData responseData)
	{
		this.success = true;
	 
		Debug.Log (string.Format ("{0}. JsonString={1}.", this.GetType ().Name, responseData.json));



        responseData.save (LocalStorage<DataPersonProfile>.StorageKey);
        if (!ifDeleteInSuccess) return;

        Messenger.SendToListeners(new Message("Profile.Display", ifShow.ToString()));
        Destroy(this.gameObject);       
	}

    protected override void wwwFailedCallBack(ResponseData responseData)
    {
        new MessageBox.Notice()
        {
            contentLabel = Localization.instance.Get("not_find_Frient"),
            duringTime = 1.5f
        }.Display();
    }
}
