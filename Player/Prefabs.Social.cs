using Present;
using UnityEngine;

/// <summary>
/// The social part's prefabs that its scenes hold by reference: the friend row (a friend, a received or a sent
/// request, a friend's friend), with its buttons and the tween that takes a row away.
/// </summary>
public static partial class Prefabs
{
	/// <summary>The row of one player in the friend lists (OneFriend).</summary>
	public static GameObject FriendRow;

	/// <summary>The present box's cell (PresentListContent) and the coin, crystal and money icon and the equipment icon that a cell shows.</summary>
	public static GameObject PresentCell, TreasuryIcon, EqptImageIcon;

	/// <summary>A block of the unit collection (CollectionUnitListController) with its hundred unit cells, five a row,
	/// as CollectionHandle fills a block; the block takes the touch (on layer 11, which its controller's ray passes
	/// through) and finds the cell under it.</summary>
	public static GameObject CollectionList;

	static GameObject MakeCollectionList()
	{
		GameObject list = Host.CreatePrefab("Collection Unit List");
		list.layer = 11;
		BoxCollider area = list.AddComponent<BoxCollider>();
		area.center = new Vector3(0f, -1140f, 0f);
		area.size = new Vector3(600f, 120f * 20 + 73f, 0f);
		list.AddComponent<UISprite>();
		list.AddComponent<UIDragCamera>();
		CollectionUnitListController controller = list.AddComponent<CollectionUnitListController>();
		Sprite[] digits = new Sprite[10];
		for (int i = 0; i < digits.Length; i++) digits[i] = Blank("num_" + i);
		controller.childUnits = new GameObject[100];
		for (int i = 0; i < controller.childUnits.Length; i++)
		{
			GameObject cell = Child(list, "Unit" + (i + 1));
			cell.transform.localPosition = new Vector3(120f * (i % 5) - 240f, -120f * (i / 5), 0f);
			cell.AddComponent<BoxCollider>().size = new Vector3(110f, 110f, 0f);
			CollectionUnitItem item = cell.AddComponent<CollectionUnitItem>();
			item.numSpritesBase = digits;
			item.backGround = Child(cell, "Background").AddComponent<SpriteRenderer>();
			item.unitIcon = Child(cell, "Icon").AddComponent<SpriteRenderer>();
			item.unitType = Child(cell, "Type").AddComponent<SpriteRenderer>();
			item.number = Child(cell, "Number").AddComponent<SpriteRenderer>();
			controller.childUnits[i] = cell;
		}
		return list;
	}

	/// <summary>The friendly units that the server stand-in's data names (friends' leaders, supporters, the player's units,
	/// the summons, rewards): each has its icon and large picture in its bundle.</summary>
	static readonly string[] ServerUnits = { "10", "11", "12", "13", "14", "20", "21", "22", "23", "30" };

	/// <summary>The row of one friend's gift on the friend gifts page (OneFriendGift), with its collect button.</summary>
	public static GameObject FriendGiftRow;

	static void RegisterSocial()
	{
		FriendRow = MakeFriendRow();
		PresentCell = Host.CreatePrefab("Present Cell");
		PresentListContent cell = PresentCell.AddComponent<PresentListContent>();
		cell.labelName = Child(PresentCell, "Label Name").AddComponent<UILabel>();
		cell.labelDesc = Child(PresentCell, "Label Desc").AddComponent<UILabel>();
		cell.labelLimit = Child(PresentCell, "Label Limit").AddComponent<UILabel>();
		cell.receiveButton = RowButton(PresentCell, "BtnReceive");
		PresentCell.AddComponent<UIDragCamera>();
		FriendGiftRow = Host.CreatePrefab("One Friend Gift");
		OneFriendGift gift = FriendGiftRow.AddComponent<OneFriendGift>();
		gift.labelName = Child(FriendGiftRow, "Label Name").AddComponent<UILabel>();
		gift.labelPatrolTime = Child(FriendGiftRow, "Label Time").AddComponent<UILabel>();
		gift.labelGiftName = Child(FriendGiftRow, "Label Gift").AddComponent<UILabel>();
		gift.unitIcon = Child(FriendGiftRow, "UnitIcon");
		Child(gift.unitIcon, "Level Text").AddComponent<UILabel>();
		gift.collectGiftMsgHandler = RowButton(FriendGiftRow, "BtnCollect").gameObject.AddComponent<ButtonMessageHandler>();
		gift.collectGiftMsgHandler.messageName = "FriendGiftList.Collect";
		CollectionList = MakeCollectionList();
		Host.AddResource("img/unit/collection_icon_question", Blank("collection_icon_question"));
		foreach (string unit in ServerUnits)
		{
			BundlePicture("units", unit, unit + "_icon");
			BundlePicture("units", unit, unit + "_large");
		}
		TreasuryIcon = Host.CreatePrefab("treasuryICon");
		TreasuryImageHandler treasury = TreasuryIcon.AddComponent<TreasuryImageHandler>();
		treasury.backgroundSpriteRenderer = Child(TreasuryIcon, "Background").AddComponent<SpriteRenderer>();
		treasury.iconSpriteRenderer = Child(TreasuryIcon, "Icon").AddComponent<SpriteRenderer>();
		EqptImageIcon = Host.CreatePrefab("EqptImageIcon");
		EqptImageIcon.AddComponent<EqptImageHandler>().iconSpriteRenderer = Child(EqptImageIcon, "Icon").AddComponent<SpriteRenderer>();
	}

	static GameObject MakeFriendRow()
	{
		GameObject row = Host.CreatePrefab("One Friend");
		OneFriend friend = row.AddComponent<OneFriend>();
		friend.memberIcon = Child(row, "MemberIcon").AddComponent<UITexture>();
		friend.memberType = Child(row, "MemberType").AddComponent<UITexture>();
		friend.memberName = Child(row, "Label Name").AddComponent<UILabel>();
		friend.memberLevel = Child(row, "Label Level").AddComponent<UILabel>();
		friend.memberID = Child(row, "Label ID").AddComponent<UILabel>();
		friend.memberTime = Child(row, "Label Time").AddComponent<UILabel>();
		friend.memberDesignation = Child(row, "Label Title").AddComponent<UILabel>();
		friend.idTitle = Child(row, "Label IDTitle").AddComponent<UILabel>();
		friend.dragCamera = row.AddComponent<UIDragCamera>();
		friend.gotoFriendBtn = RowButton(row, "BtnGoto");
		Child(friend.gotoFriendBtn.gameObject, "UnitLevel").AddComponent<UILabel>();
		friend.friendDetailBtn = RowButton(row, "BtnDetail");
		friend.agreeAskFriendBtn = RowButton(row, "BtnAgree");
		friend.refuseAskFriendBtn = RowButton(row, "BtnRefuse");
		friend.cancelAskFriendBtn = RowButton(row, "BtnCancel");
		friend.unitIcon = Child(row, "UnitIcon").AddComponent<SpriteRenderer>();
		friend.unitElementType = Child(row, "UnitElement").AddComponent<SpriteRenderer>();
		friend.unitBackground = Child(row, "UnitBackground").AddComponent<SpriteRenderer>();
		friend.housetype = Child(row, "Label House").AddComponent<UILabel>();
		friend.houseElement = Child(row, "HouseElement").AddComponent<SpriteRenderer>();
		TweenScale leave = row.AddComponent<TweenScale>();
		leave.from = Vector3.one;
		leave.to = Vector3.zero;
		leave.duration = 0.3f;
		leave.enabled = false;
		leave.eventReceiver = row;
		leave.callWhenFinished = "DeleteOver";
		return row;
	}

	static UIButton RowButton(GameObject row, string name)
	{
		return Scenes.MakeButton(name, row).GetComponent<UIButton>();
	}
}
