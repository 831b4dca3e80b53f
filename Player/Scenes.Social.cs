using PathologicalGames;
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

		friend.backToBasementButton = BackSound(MakeButton("BtnBack", content));
		friend.backToBasementButton.AddComponent<BtnChangeContent>().contentName = "sc_basement";
		friend.toRequestButton = MakeMessageButton("BtnRequests", "Friend.WaitingPersons", content);
		MakeButton("BtnGifts", content).AddComponent<BtnChangeContent>().contentName = "sc_friend_gift";
		friend.backToOwnFriendButton = BackSound(MakeMessageButton("BtnBackToFriends", "Friend.FriendListIsDirty", content));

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

	/// <summary>sc_friend_friend: the friends of the friend whose profile was shown; a row opens that player's profile.</summary>
	public static FriendFriendController FriendFriend()
	{
		GameObject content = Content();
		FriendFriendController friends = content.AddComponent<FriendFriendController>();
		friends.friendItem = Prefabs.FriendRow;
		Transform table;
		friends.ownFriendListCamera = ListCamera(content, "FriendList", out table);
		friends.ownFriendListTable = table.GetComponent<UITable>();
		friends.labelTitle = Make("Label Title", content).AddComponent<UILabel>();
		friends.labelTitle.text = "'s friends";
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnUnitNavigator>().messageName = "Scene.ChangeLastWithLeaveAnimation";
		content.SetActive(true);
		return friends;
	}

	/// <summary>The present box (sc_present): three tabs (presents, friend gifts, shop sales) with their counts, the
	/// list of the tab's cells from the scene's pool "Present Pool".</summary>
	public static Present.PresentController PresentBox()
	{
		GameObject content = Content();
		SpawnPool pool = Make("Present Pool", content).AddComponent<SpawnPool>();
		pool.poolName = "Present Pool";
		pool.prefabList.Add(Prefabs.PresentCell.transform);
		pool.prefabList.Add(Prefabs.TreasuryIcon.transform);
		pool.prefabList.Add(Prefabs.EqptImageIcon.transform);
		content.AddComponent<PresentList>();
		content.AddComponent<FriendGiftList>();
		content.AddComponent<APIPresentShopList>();
		content.AddComponent<ShowUnit>();
		Present.PresentController present = content.AddComponent<Present.PresentController>();
		GameObject tabs = Make("Tabs", content);
		string[] counts = { "PresentCount", "PresentFPCount", "PresentShopCount" };
		CountTipControl[] tips = new CountTipControl[3];
		for (int page = 0; page < 3; page++)
		{
			GameObject tab = MakeMessageButton("Tab" + page, "Present.ChangePage", tabs);
			tab.GetComponent<ButtonMessageHandler>().messageValue = page.ToString();
			GameObject tip = Make("Count", tab);
			tip.tag = counts[page];
			tips[page] = tip.AddComponent<CountTipControl>();
			tips[page].countText = Make("Label", tip).AddComponent<UILabel>();
		}
		present.presentCountTip = tips[0];
		present.fpCountTip = tips[1];
		present.incomeCountTip = tips[2];
		Transform table;
		present.listCamera = ListCamera(content, "List", out table);
		present.listGrid = table.gameObject.AddComponent<UIGrid>();
		content.SetActive(true);
		return present;
	}

	/// <summary>sc_friend_gift: the gifts the friends left when they visited, fetched by the refresh button, each
	/// collected by its row's button; the message window says so until its close button.</summary>
	public static GiftPageController FriendGifts()
	{
		GameObject content = Content();
		GiftListController list = content.AddComponent<GiftListController>();
		list.prefabOneFriendGift = Prefabs.FriendGiftRow;
		list.giftRoot = Make("Gifts", content);
		list.giftRoot.AddComponent<UIGrid>();
		GiftPageController page = content.AddComponent<GiftPageController>();
		page.wwwGiftList = content.AddComponent<FriendGiftList>();
		page.wwwReceiveGift = content.AddComponent<FriendReceiveGift>();
		GameObject window = Make("MessageWindow", content);
		MessageWindowHandler message = window.AddComponent<MessageWindowHandler>();
		GameObject shown = Shown(window, "Window", "WindowMessage.Display", false);
		message.content = Make("Label Content", shown).AddComponent<UILabel>();
		BackSound(MakeMessageButton("BtnClose", "WindowMessage.OnFinished", shown));
		MakeMessageButton("BtnRefresh", "FriendGiftList.RequestList", content);
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnChangeContent>().contentName = "sc_friend";
		content.SetActive(true);
		return page;
	}

	/// <summary>sc_collection: every friendly unit in blocks of cells, the owned ones with their icon, the others
	/// unknown; the icons come through the collection's download handle. A tapped owned unit shows in the detail:
	/// its large image, name and skills, until the close button; the view button shows the owned units' large pictures
	/// one after another with their names and skills.</summary>
	public static CollectionHandle Collection()
	{
		GameObject content = Content();
		CollectionDownloadHandle downloads = Make("Downloads", content).AddComponent<CollectionDownloadHandle>();
		downloads.m_pAllDownloadCount = 2;
		GameObject units = Make("Units", content);
		CollectionHandle collection = units.AddComponent<CollectionHandle>();
		collection.createItem = Prefabs.CollectionList;
		collection.m_pCreateItemBuffer = new GameObject[0];
		GameObject camera = Make("Camera", content);
		camera.AddComponent<Camera>();
		collection.dragCamere = camera.AddComponent<UIDraggableCamera>();
		GameObject detail = collection.unitDetail = Make("Detail", content);
		Make("Large Image", detail).AddComponent<UITexture>().gameObject.AddComponent<CollectionLergeImageControl>();
		collection.collectionunit = GalleryView(detail);
		collection.collectionunit.textDetails = GalleryLabels(detail);
		collection.collectionunit.viewDetails = GalleryLabels(Make("View Labels", detail));
		GameObject close = BackSound(MakeMessageButton("BtnClose", "UnitList.GalleryDisplayProfile", detail));
		close.GetComponent<ButtonMessageHandler>().messageValue = "false";
		close.transform.localPosition = new Vector3(260f, 330f, 0f);
		collection.uiViewButton = MakeButton("BtnView", content);
		collection.uiViewButton.transform.localPosition = new Vector3(260f, 430f, 0f);
		GameObject back = BackSound(MakeButton("BtnBack", content));
		back.AddComponent<BtnChangeContent>().contentName = "sc_basement";
		back.transform.localPosition = new Vector3(-260f, 430f, 0f);
		content.SetActive(true);
		return collection;
	}

	/// <summary>The collection's view mode: the dragged content with three large pictures a screen apart, which the
	/// center-on-child stops at one of; a swipe brings the next owned unit.</summary>
	static CollectionUnitDetail GalleryView(GameObject detail)
	{
		GameObject view = Make("View", detail);
		view.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 640f, 960f);
		CollectionUnitDetail gallery = view.AddComponent<CollectionUnitDetail>();
		gallery.m_pViewDraggablePanel = view.AddComponent<UIDraggablePanel>();
		gallery.m_pViewDraggablePanel.scale = new Vector3(1f, 0f, 0f);
		gallery.m_pCenterOnChild = Make("Grid", view).AddComponent<UICenterOnChild>();
		gallery.showImages = new UITexture[3];
		gallery.m_pCollectionShowImages = new CollectionViewPictureControl[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject holder = Make("Holder" + i, gallery.m_pCenterOnChild.gameObject);
			holder.transform.localPosition = new Vector3(640f * (i - 1), 0f, 0f);
			GameObject picture = Make("Picture", holder);
			gallery.showImages[i] = picture.AddComponent<UITexture>();
			picture.AddComponent<BoxCollider>().size = new Vector3(640f, 960f, 0f);
			picture.AddComponent<UIDragPanelContents>().draggablePanel = gallery.m_pViewDraggablePanel;
			CollectionViewPictureControl control = gallery.m_pCollectionShowImages[i] = picture.AddComponent<CollectionViewPictureControl>();
			control.m_pMaterial = picture.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Transparent Colored"));
			control.m_pWidth = 640;
			control.m_pHeight = 960;
			control.m_pAlpha = 255;
		}
		return gallery;
	}

	/// <summary>The collection detail's name, skill and leader skill labels of the unit that "UnitList.GallerySetDetail" carries.</summary>
	static GameObject[] GalleryLabels(GameObject parent)
	{
		string[] fields = { "unit_name", "skill_name", "leader_skill_name" };
		GameObject[] labels = new GameObject[fields.Length];
		for (int i = 0; i < fields.Length; i++)
		{
			UnitDataItemLabel label = Make("Label " + fields[i], parent).AddComponent<UILabel>().gameObject.AddComponent<UnitDataItemLabel>();
			label.messageName = "UnitList.GallerySetDetail";
			label.usingFieldName = fields[i];
			labels[i] = label.gameObject;
		}
		return labels;
	}

	/// <summary>sc_create_guild: the guild creation page with its search and create buttons.</summary>
	public static CreateGuildController CreateGuild()
	{
		GameObject content = Content();
		CreateGuildController guild = content.AddComponent<CreateGuildController>();
		MakeMessageButton("BtnSearch", "CreateGuild.Search", content);
		MakeMessageButton("BtnCreate", "CreateGuild.Create", content);
		BackSound(MakeButton("BtnBack", content)).AddComponent<BtnChangeContent>().contentName = "sc_basement";
		content.SetActive(true);
		return guild;
	}

	/// <summary>A list seen through a draggable camera: the camera under its holder, the table of rows.</summary>
	static UIDraggableCamera ListCamera(GameObject parent, string name, out Transform table)
	{
		GameObject holder = Make(name, parent);
		UIDraggableCamera camera = Make("Camera", holder).AddComponent<UIDraggableCamera>();
		table = Make("Table", holder).AddComponent<UITable>().transform;
		return camera;
	}

	/// <summary>The basement's profile: the player's own (with the member code, the invitation and the description's
	/// edit) or, after a friend's or another player's profile was fetched, theirs with the ask or break button.</summary>
	static ProfileViewControl Profile(GameObject content, GameObject equipShopButton)
	{
		Make("Camera", content).AddComponent<UICamera>();
		GameObject root = Make("Profile", content);
		ProfileViewControl profile = root.AddComponent<ProfileViewControl>();
		profile.equipShopButton = equipShopButton;
		profile.memberIcon = Make("MemberIcon", root).AddComponent<UITexture>();
		profile.memberIconType = Make("MemberIconType", root).AddComponent<UITexture>();
		profile.memberIconBack = Make("MemberIconBack", root).AddComponent<UITexture>();
		profile.Background = Make("Background", root).AddComponent<UITexture>();
		profile.sprite_profile_bg = Make("ProfileBg", root).AddComponent<UISprite>();
		profile.memberName = ProfileLabel(root, "Label Name");
		profile.memberLevel = ProfileLabel(root, "Label Level");
		profile.memberTitle = ProfileLabel(root, "Label Title");
		profile.memberID = ProfileLabel(root, "Label ID");
		profile.unitLevel = ProfileLabel(root, "Label UnitLevel");
		profile.memberLastLoginTime = ProfileLabel(root, "Label LastLogin");
		profile.memberPVPWinAmount = ProfileLabel(root, "Label PvpWon");
		profile.memberInformation = ProfileLabel(root, "Label Information");

		GameObject description = Make("Description", root);
		UIInput input = description.AddComponent<UIInput>();
		input.label = profile.memberDescription = ProfileLabel(description, "Label");
		profile.editInformationButton = MakeButton("BtnEdit", description).GetComponent<UIButton>();
		ButtonProfileDescriptionHandler edit = profile.editInformationButton.gameObject.AddComponent<ButtonProfileDescriptionHandler>();
		edit.btnLabel = ProfileLabel(profile.editInformationButton.gameObject, "Label");
		edit.descriptionInput = input;
		profile.editInformationButton.gameObject.AddComponent<APIUpdateMemberDescription>();

		profile.memberCode = Make("MemberCode", root);
		ProfileLabel(profile.memberCode, "Code");
		profile.subDataView = Make("SubData", root);
		profile.optionSettingObj = Make("OptionSetting", profile.subDataView);
		profile.setting = Make("Setting", profile.subDataView);
		profile.memberInvitation = Make("MemberInvitation", profile.subDataView);
		GameObject code = MakeButton("InputCode", profile.memberInvitation);
		UIInput codeInput = code.AddComponent<UIInput>();
		codeInput.label = profile.label_member = ProfileLabel(code, "Label");
		profile.label_member_default = ProfileLabel(code, "Label Default");
		MakeMessageButton("BtnSend", "Profile.MemberInvitation", profile.memberInvitation);
		profile.needControlViewButtons = new[] { MakeButton("BtnSetting", profile.subDataView) };

		profile.btnCloseProfile = BackSound(MakeMessageButton("BtnCloseProfile", "Profile.Display", root));
		profile.btnCloseProfile.GetComponent<ButtonMessageHandler>().messageValue = "false";
		profile.btnGotoLastScene = MakeButton("BtnGotoLastScene", root);
		profile.btnGotoLastScene.AddComponent<BtnUnitNavigator>().messageName = "Scene.ChangeLastWithLeaveAnimation";
		profile.btnShop = MakeButton("BtnShop", root);
		profile.btnShop.SetActive(false);
		profile.friendFriendProfile = MakeMessageButton("BtnProfile", "Profile.Display", root);
		profile.friendFriendFriendList = MakeMessageButton("BtnFriendFriends", "Scene.gotoFriendFriendUI", root);
		profile.friendDeleteObj = MakeButton("BtnBreak", root);
		profile.btnFriendAskStyle = new[] { MakeMessageButton("BtnAsk", "Friend.AskFriend", root), MakeButton("BtnAsking", root) };
		return profile;
	}

	static UILabel ProfileLabel(GameObject parent, string name)
	{
		return Make(name, parent).AddComponent<UILabel>();
	}
}
