using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The social levels: the friend list with the requests (sc_friend), a friend's friends (sc_friend_friend), the
/// present box, the unit collection and the guild creation page.
/// </summary>
public static partial class Scenes
{
	/// <summary>sc_friend: the player's friends with n/max and the patrol, the search by ID, and the received and
	/// sent requests, with the three requests the controller finds beside it.</summary>
	public static FriendController Friend()
	{
		GameObject content = Content();
		content.AddComponent<FriendList>();
		content.AddComponent<FriendRequestingPersons>();
		content.AddComponent<FriendWaitingPersons>();
		FriendController friend = content.AddComponent<FriendController>();
		friend.oneFriendItem = Prefabs.FriendRow;

		friend.backToBasementButton = MakeButton("BtnBack", content);
		friend.backToBasementButton.AddComponent<BtnChangeContent>().contentName = "sc_basement";
		friend.toRequestButton = MakeMessageButton("BtnRequests", "Friend.WaitingPersons", content);
		friend.backToOwnFriendButton = MakeMessageButton("BtnBackToFriends", "Friend.FriendListIsDirty", content);

		friend.ownFriendGameObject = Make("OwnFriends", content);
		GameObject input = MakeButton("InputID", friend.ownFriendGameObject);
		input.AddComponent<UIInput>().label = Make("Label", input).AddComponent<UILabel>();
		friend.inputFriendID = input;
		friend.findFriendID = input.GetComponent<UIInput>().label;
		friend.findFriendDefault = Make("Label Default", input).AddComponent<UILabel>();
		MakeMessageButton("BtnFind", "Friend.Find", friend.ownFriendGameObject);
		friend.friendAmount = Make("Label Amount", friend.ownFriendGameObject).AddComponent<UILabel>();
		friend.btnPatrol = MakeMessageButton("BtnPatrol", "Friend.Patrol", friend.ownFriendGameObject);
		friend.labelPatrolOver = Make("Label PatrolOver", friend.ownFriendGameObject);
		friend.labelPatrolOver.AddComponent<UILabel>();
		friend.patrolFriendIcons = new SetUnitTexture[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject icon = Make("PatrolIcon" + (i + 1), friend.ownFriendGameObject);
			SetUnitTexture texture = icon.AddComponent<SetUnitTexture>();
			texture.level = Make("Level", icon).AddComponent<UILabel>();
			texture.icon = Make("Icon", icon).AddComponent<UITexture>();
			texture.back = Make("Back", icon).AddComponent<UITexture>();
			texture.type = Make("Type", icon).AddComponent<UITexture>();
			friend.patrolFriendIcons[i] = texture;
		}
		friend.ownFriendListCamera = ListCamera(content, "OwnFriendList", out friend.ownFriendListTable);

		friend.requestAndWaitGameObject = Make("Requests", content);
		friend.toWaitingButton = MakeMessageButton("BtnReceived", "Friend.WaitingPersons", friend.requestAndWaitGameObject);
		friend.toRequestbuttonInContent = MakeMessageButton("BtnSent", "Friend.RequestList", friend.requestAndWaitGameObject);
		friend.requestAndWaitFriendListCamera = ListCamera(content, "RequestList", out friend.requestAndWaitFriendListTable);
		content.SetActive(true);
		return friend;
	}

	/// <summary>A list seen through a draggable camera: the camera under its holder, the table of rows.</summary>
	static UIDraggableCamera ListCamera(GameObject parent, string name, out Transform table)
	{
		GameObject holder = Make(name, parent);
		UIDraggableCamera camera = Make("Camera", holder).AddComponent<UIDraggableCamera>();
		table = Make("Table", holder).AddComponent<UITable>().transform;
		return camera;
	}
}
