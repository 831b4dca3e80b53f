/*
 * Fetches the member's party list from the server and rebuilds the local party list from the
 * reply. StartDownload lets a download queue run the inherited request coroutine with no
 * arguments. sendRequest calls the party-list URL without a form.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using String = System.String;
using Object = UnityEngine.Object;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using Velnelix;

using Velnelix.Settings;

public class MemberPartyList : BaseRequest, IDownloadQueue
{
	
	public IEnumerator StartDownload ()
	{
		yield return StartCoroutine (request (null));
	}

	protected override IEnumerator sendRequest (params object[] args)
	{
		initRequest (URL.getPATY_LIST(), null, Timeout);
		yield return StartCoroutine (wwwRequest ());
	}

	protected override void succeedCallBack (ResponseData responseData)
	{
		DataMemberPartyList dataMemberPartyList = JsonConvert.DeserializeObject<DataMemberPartyList> (responseData.json);

		// The deserialized object is not kept in a field here, so its effect comes only from
		// RebuildPartyList.
		dataMemberPartyList.RebuildPartyList ();
		
	}
}
