/*
 * Shows the friend list of another player, whose id is held in the static Friend_ID. Start
 * prefixes the title with that player's name from stored profile data and requests the list. The
 * rows are built in RefreshList when the refresh message arrives, from JSON kept in PlayerPrefs.
 * The scene-change handlers keep ProfileViewControl pointing at the right player as the user
 * leaves or comes back.
 */
using Newtonsoft.Json;
using SimpleJSON;
using System.Text;
using UnityEngine;

public class FriendFriendController : MessageBehaviour
{
    public GameObject friendItem;
    public UITable ownFriendListTable;
    public UIDraggableCamera ownFriendListCamera;
    public UILabel labelTitle;

    /// <summary>
    /// Static, so it must be set before this scene's Start runs, and it keeps its value across
    /// scene changes.
    /// </summary>
    public static string Friend_ID { get; set; }

    override protected void OnAwake()
    {
        base.OnAwake();

        Messenger.RegisterListener(new Listener("Friend.RefreshFriendFriendList"  , this.gameObject, "RefreshList"));
        Messenger.RegisterListener(new Listener("Profile.Display"                 , this.gameObject, "GotoFriendBaseMent"));
        Messenger.RegisterListener(new Listener("Scene.ChangeWithLeaveAnimation"  , this.gameObject, "ChangeScene"));
        Messenger.RegisterListener(new Listener("Scene.ChangeLastWithLeaveAnimation", this.gameObject, "ChangeLastScene"));

    }

    public void OnDestroy()
    {
        Messenger.RemoveListener("Scene.ChangeWithLeaveAnimation" , this.gameObject);
        Messenger.RemoveListener("Scene.ChangeLastWithLeaveAnimation" , this.gameObject);
        Messenger.RemoveListener("Profile.Display", this.gameObject);
        Messenger.RemoveListener("Friend.RefreshFriendFriendList" , this.gameObject);
    }

	// Use this for initialization
	public void Start()
    {
        if (FriendController.IsFriendID(Friend_ID))
        {
            DataFriendProfile friendProfile = LocalStorage<DataFriendProfile>.LoadFromJson();
            // The name is prepended to the title text set in the scene. A friend id reads the
            // stored friend profile, and any other id reads the stored person profile.
            labelTitle.text = friendProfile.item.member.member_name + labelTitle.text;
        }
        else
        {
            DataPersonProfile personProfile = LocalStorage<DataPersonProfile>.LoadFromJson();
            labelTitle.text = personProfile.item.member.member_name + labelTitle.text;
        }

        if(Friend_ID == string.Empty ) Debug.LogError("WTF");
        FriendFriendList.CreateRequest(Friend_ID);
	}

    void ChangeScene(Message m)
    {
        // A change to the basement keeps the profile state that GotoFriendBaseMent has just set to
        // Friend. Any other destination resets it to the player's own profile.
        if(m.MessageValue == "sc_basement") return;

        ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Self;
        ProfileViewControl.currentFriendID = string.Empty;
    }

    void ChangeLastScene(Message m)
    {
        // Going back to the last scene restores the viewed player to Friend_ID.
        ProfileViewControl.currentFriendID = FriendFriendController.Friend_ID;
    }

    void GotoFriendBaseMent(Message m)
    {
        ProfileViewControl.currentProfileType = ProfileViewControl.ProfileType.Friend;

        Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_basement"));
    }

    public void RefreshList(Message m)
    {
        // Reads the list JSON from PlayerPrefs under FriendFriendList's key, not from a request
        // result.
        DataFriendList dataFriendList = JsonConvert.DeserializeObject<DataFriendList>(PlayerPrefs.GetString(FriendFriendList.DataFriendFriendKey));

        Debug.Log(dataFriendList.items.Count + ">>>>>>>>>");

        for (int i = 0; i < dataFriendList.items.Count; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(friendItem, Vector3.zero, Quaternion.identity);
            obj.transform.parent = ownFriendListTable.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.position = Vector3.zero;

            OneFriend oneFriend = obj.GetComponent<OneFriend>();
            // The FriendFriend type hides every action button, so these rows only lead to the
            // profile.
            oneFriend.SetType(OneFriend.EnumFriendType.FriendFriend);

            oneFriend.SetData(
                dataFriendList.items[i].member_level,
                dataFriendList.items[i].member_name,
                dataFriendList.items[i].member_id,
                dataFriendList.items[i].unit_id,
                dataFriendList.items[i].unit_level,
                dataFriendList.items[i].last_active_at,
                dataFriendList.items[i].shop_type,
                dataFriendList.items[i].shop_element_type);

            // Each row's drag camera is pointed at this list's camera, so dragging a row scrolls
            // the list.
            oneFriend.dragCamera.draggableCamera = ownFriendListCamera;
        }

        // The table lays out the new rows on its next update.
        ownFriendListTable.repositionNow = true;
    }
}
