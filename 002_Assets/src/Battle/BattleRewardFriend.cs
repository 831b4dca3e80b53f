/*
 * Shows a friend-request popup for the supporting player after a battle. A
 * "BattleReward.ShowFriendRequest" message carries the mission data. Its handler gets the
 * supporter's unit, fetching it through apiUnit when it isn't cached, applies the supporter's
 * level and growth type, then fills the icon and labels. The panel is shown and hidden by its
 * alpha rather than by disabling the object, so the listeners stay registered. OK sends a friend
 * request for the supporter's member id and hides the panel, while Cancel only hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleRewardFriend : MessageBehaviour
{
	public UILabel lbl_name;
	public UILabel lbl_description;

	public TextureUnitIconSet icon;

	public FriendAsk apiFriendAsk;

	public ShowUnit apiUnit;

	string format_description;

	DataMissionStart data;

	bool isShow;

	//	Use this for initialization
	void Start () {
		// If a request message arrived before Start ran, the popup stays visible.
		if (!isShow)
			gameObject.GetComponent<UIPanel>().alpha = 0;
	}
	
	//	Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		Messenger.RegisterListener(new Listener("BattleReward.ShowFriendRequest", gameObject, "listenFriendRequest") );
		Messenger.RegisterListener(new Listener("BattleReward.FriendRequestSuccess", gameObject, "listenFriendSuccess") );
	}

	void OnDisable()
	{
		Messenger.RemoveListener("BattleReward.ShowFriendRequest", gameObject);
		Messenger.RemoveListener("BattleReward.FriendRequestSuccess", gameObject);
	}

	public void OnClickOK()
	{
			// Uses the mission data stored by the last ShowFriendRequest message.
			StartCoroutine( apiFriendAsk.request( new object[]{ data.supporter.member_id } ) );
			gameObject.GetComponent<UIPanel>().alpha = 0;
	}

	public void OnClickCancel()
	{
			gameObject.GetComponent<UIPanel>().alpha = 0;
	}

	IEnumerator listenFriendSuccess (ObjectMessage msg)
	{
		yield break;
	}

	IEnumerator listenFriendRequest (ObjectMessage msg)
	{
		data = (DataMissionStart)msg.obj;
		if (data == null) {
			yield break;
		}

		DataUnitBase unit = null;
		if (!CommData.CachedUnits.ContainsKey(data.supporter.unit_id.ToString())) {
			// Waits for the request to finish, because the next step reads the unit from
			// CachedUnits under the same string key.
			yield return StartCoroutine( apiUnit.request( new object[]{ data.supporter.unit_id.ToString() } ) );
		}

		unit	= CommData.CachedUnits[data.supporter.unit_id.ToString()];

		// The unit taken from the shared cache gets the supporter's own level and growth type
		// before the icon is drawn.
		unit.unit_level			 = data.supporter.unit_level;
		unit.unit_growth_type	 = data.supporter.unit_growth_type;

		icon.setUnit(unit, true, true);

		isShow				 = true;

		lbl_name.text		 = data.supporter.member_name;
		// The localized text is looked up once and reused, with the member name passed as format
		// argument 0.
		if (format_description == null)
			format_description = Localization.instance.Get("Sc_battle_reward_friend_lbl_description");
		lbl_description.text = string.Format(format_description, data.supporter.member_name);

		gameObject.GetComponent<UIPanel>().alpha = 1;
	}
}
