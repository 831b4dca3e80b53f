/*
 * Builds and manages the scrollable supporter list. Start uses saved data when both a saved string
 * and cached API data exist, and otherwise requests it. generateSupporterList then fills rows from
 * contentList, reusing or instantiating them for friends first and then other players, and hides
 * unused rows. Message listeners set the viewport, show the list (waiting for generation and then
 * loading icons), filter rows by element type and reorder them by a named field. Rows are matched
 * to data through their member id.
 */
using UnityEngine;
using Velnelix.ServerResponse;
using Velnelix.RequestParameter;
using System.Collections;
using Velnelix.ServerAccess;
using System.Collections.Generic;
using System.Linq;
using Velnelix.RequestParameter.QuestStory;

public class SupporterListHandler : MessageBehaviour
{
	public static SupporterListHandler Instance;
	public GameObject supporterPrefab;
	public Transform rootOfList;
	public UITable tableController;
	public UIDraggableCamera draggableCamera;
	public UIViewport viewportCamera;

	public APISupporters apiSupporter;
	ParamMissionStart paramMissionStart = null;
	/// <summary>
	/// Set at the end of generateSupporterList; onDisplaySupporter polls it before loading icons.
	/// </summary>
	bool isGenerateListCompleted = false;
	List<SupporterContentHandler> contentList;
	DataSupporters dataSupporter = null;
	/// <summary>
	/// Number of rows filled in the current generation; closeOverList hides every row from this
	/// position on.
	/// </summary>
	int index;

	protected override void OnAwake()
	{
		Messenger.RegisterListener (new Listener ("QuestStory.GenerateSupporterList", gameObject, "updatePoint"));
		Messenger.RegisterListener (new Listener ("QuestStory.DisplaySupporterList", gameObject, "onDisplaySupporter"));
		Messenger.RegisterListener (new Listener ("Supporter.Filter", gameObject, "OnFilter"));
		Messenger.RegisterListener (new Listener ("Supporter.sort", gameObject, "OnSort"));
		// The setter only toggles the draggable camera object, so the list stays hidden until a
		// display message arrives.
		childIsActive = false;
		contentList = new List<SupporterContentHandler> ();
		Instance = this;

		// 通信中画面が出たままになることがあるのでその対策
		// 親のContentが表示領域外にあるので指名して親を変更しておく
		GameObject gobj_parent = GameObject.Find ("/Content");
		if(gobj_parent != null) {
			transform.root.parent = gobj_parent.transform;
		}
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("QuestStory.GenerateSupporterList", gameObject);
		Messenger.RemoveListener("Supporter.Filter", gameObject);
		Messenger.RemoveListener("Supporter.sort", gameObject);
		Messenger.RemoveListener("QuestStory.DisplaySupporterList", gameObject);
		Instance = null;
	}
	
	void Start ()
	{
		var saveData = PlayerPrefs.GetString (LocalStorage<DataSupporters>.StorageKey, string.Empty);
		// Either a missing saved string or a missing cache forces a fresh request.
		if(string.IsNullOrEmpty(saveData) || APISupporters.CachedSupporterData == null) {
			StartCoroutine (WaitSupporterAPI_Update ());
		} else {
			dataSupporter = LocalStorage<DataSupporters>.LoadFromJson ();
			// A scale of (0,1) keeps only vertical drag movement.
			draggableCamera.scale = Vector2.up;
			StartCoroutine (generateSupporterList ());
		}
	}

	IEnumerator WaitSupporterAPI_Update()
	{
		if (apiSupporter == null) {
			Debug.LogError ("Can't find API Supporter");
			yield break;
		}
		apiSupporter.runInBackground = true;
		//サポーター情報をキャッシュしてないので、取得する
		MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
		// Waits for the request to finish before reading its result.
		yield return StartCoroutine(apiSupporter.request(null));
		dataSupporter = apiSupporter.dataSupporters;
		FriendList.CreateRequest(); //フレンドリスト更新
		
		draggableCamera.scale = Vector2.up;
		StartCoroutine (generateSupporterList ());
	}
	
	void updatePoint(ObjectMessage msg)
	{
		// Expects a SupporterListPoint; its camera and corners define the visible region of the
		// list.
		SupporterListPoint point = msg.obj as SupporterListPoint;
		viewportCamera.sourceCamera = point.sourceCamera;
		viewportCamera.topLeft = point.topLeft;
		viewportCamera.bottomRight = point.bottomRight;
		
		Messenger.SendToListeners(new Message("QuestStory.GenerateSupporterListComplete", string.Empty));
	}

	IEnumerator onDisplaySupporter(Message msg)
	{
		// The value must be "true" or "false"; bool.Parse throws on anything else.
		bool state = bool.Parse (msg.MessageValue);
		if (state) {
			if(!isGenerateListCompleted)
			{
				Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));
				while(!isGenerateListCompleted)
				{
					yield return null;
				}
				Messenger.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
			}
			
			Messenger.SendToListeners(new Message("SupporterFilter.GetCurrentStatus", string.Empty));
			// Waits one frame after asking for the filter status before icons are requested.
			yield return null;
			foreach(SupporterContentHandler handler in contentList)
			{
				handler.InitIcon ();
			}
		}
		// Hiding only deactivates the camera object; icons already loaded are kept.
		childIsActive = state;
	}

	bool childIsActive
	{
		set
		{
			draggableCamera.gameObject.SetActive(value);
		}
	}

	IEnumerator generateSupporterList ()
	{
		index = 0;
		if (dataSupporter != null) {
			// Friends are filled first, so they take the lower row names and appear above other
			// players.
			generateList (dataSupporter.item.friends, true);
			generateList (dataSupporter.item.players, false);
		}
		closeOverList ();
		// Waits a frame so the new rows are in place before the table sorts and repositions them.
		yield return null;
		tableController.sorted = true;
		tableController.Reposition ();
		isGenerateListCompleted = true;
	}

	void generateList(DataSupporters.Supporter[] list, bool isFriend)
	{
		foreach(DataSupporters.Supporter supporter in list)
		{
			// Rows 0 through 10 are allowed, so at most 11 in total; with 8 friends, players fill
			// rows 8, 9 and 10 and the rest are skipped.
			if(index > 10)
			{
				return;
			}

			GameObject go;
			SupporterContentHandler handler;
			if(index <contentList.Count)
			{
				go = contentList[index].gameObject;
				go.SetActive(true);
				handler = contentList[index];
			}
			else
			{
				go = Instantiate(supporterPrefab) as GameObject;
				// Index 3 gives "03_supporter"; zero padding keeps name order matching index order
				// for the sorted table.
				go.name = index.ToString("D2") + "_supporter";
				handler = go.GetComponent<SupporterContentHandler>();
				contentList.Add(handler);
			}

			go.transform.parent = rootOfList;
			go.transform.localScale = Vector3.one;
			// Placed far to the side until the table repositions it.
			go.transform.localPosition = new Vector3(1000, 0, 0);
			handler.SetupContent(supporter, isFriend, draggableCamera);
			index++;

			//フレンド申請待ちIDに含める
			if(isFriend) FriendController.IsWaitPersonID(supporter.member_id, true);
		}
	}

	void OnFilter(ObjectMessage msg)
	{
		if (APISupporters.CachedSupporterData == null)
			return;

		FilterCondition value = null;
		if (msg.obj != null) 
		{
			value = (FilterCondition)msg.obj;
		}
		
		// Every row is first returned to the list and shown, so the previous filter is undone.
		foreach (SupporterContentHandler obj in contentList) 
		{
			obj.gameObject.transform.parent = rootOfList;
			obj.gameObject.SetActive (true);
		}
		
		// Rows whose element type differs from the chosen one are moved out of rootOfList and
		// deactivated, so the table lays out only matching rows.
		if (value.value != "ALL") 
		{
			var friends = GetFilterSupporterList(dataSupporter.item.friends, int.Parse(value.value));
			var players = GetFilterSupporterList (dataSupporter.item.players, int.Parse (value.value));
			foreach (var player in players)
			{
				player.gameObject.transform.parent = rootOfList.parent;
				player.gameObject.SetActive(false);
			}
			foreach (var friend in friends)
			{
				friend.gameObject.transform.parent = rootOfList.parent;
				friend.gameObject.SetActive(false);
			}
		}
		draggableCamera.transform.localPosition = Vector3.zero;
		// Counts the rows left under rootOfList; with five or fewer, a zero scale turns dragging
		// off.
		if (rootOfList.childCount <= 5)
			draggableCamera.scale = Vector2.zero;
		else
			draggableCamera.scale = Vector2.up;
		tableController.Reposition ();
	}

	void OnSort(Message msg)
	{
		if (APISupporters.CachedSupporterData == null)
			return;

		string sortBy = msg.MessageValue;
		var friends = GetSortSupporterList (dataSupporter.item.friends, sortBy);
		var players = GetSortSupporterList (dataSupporter.item.players, sortBy);
		int count = 0;
		// Renames rows "00", "01" and so on, friends before players; the name-sorted table then
		// follows this order, e.g. 2 friends get 00 and 01 and 3 players get 02 to 04.
		foreach (var friend in friends) 
		{
			friend.transform.name = count.ToString ("D2");
			friend.SetUnitIconSortedField (msg.MessageValue);
			count++;
		}
		foreach (var player in players) 
		{
			player.transform.name = count.ToString ("D2");
			player.SetUnitIconSortedField (msg.MessageValue);
			count++;
		}
		tableController.Reposition ();
	}

	SupporterContentHandler[] GetSortSupporterList (DataSupporters.Supporter[] supporters, string sortBy)
	{
		// Reads the public field named by sortBy from each cached entry through reflection and
		// orders descending; supporters with no cache entry are dropped, and sortBy must name an
		// existing field.
		var sorted = supporters.Where (data => APISupporters.CachedSupporterData.ContainsKey (data.member_id))
			.OrderByDescending (data => APISupporters.CachedSupporterData [data.member_id].GetType ().GetField (sortBy).GetValue (APISupporters.CachedSupporterData [data.member_id]));

		// The join keeps the sorted order of supporters and swaps each one for the row with the
		// same memberId.
		var handlers = sorted.Join (contentList, supporter => supporter.member_id,
		                           (handler) => handler.memberId,
		                           (supporter, handler) => { return handler; });
		return handlers.ToArray ();
	}

	SupporterContentHandler[] GetFilterSupporterList (DataSupporters.Supporter[] supporters, int filter)
	{
		// Keeps the supporters whose element type differs from the filter, which are the rows the
		// caller hides.
		var filtered = supporters.Where (data => APISupporters.CachedSupporterData.ContainsKey (data.member_id) 
		                                 && !(APISupporters.CachedSupporterData [data.member_id].element_type == filter) );
		var handlers = filtered.Join (contentList, supporter => supporter.member_id,
		                             (handler) => handler.memberId,
		                             (supporter, handler) => { return handler; });
		return handlers.ToArray ();
	}

	void closeOverList ()
	{
		// Leftover rows are parented to this object so the table no longer positions them.
		for (int i = index; i < contentList.Count; i ++) 
		{
			contentList[i].gameObject.SetActive (false);
			contentList[i].transform.parent = transform;
		}
	}
}
