using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The PvP levels (the Battle Tower): the entrance with the player's standing and parties, the fight's replay, its
/// result, the honor list and the rankings. A level's objects are made inactive, given their inspector fields,
/// then shown, as a loaded scene wakes its objects with their fields set.
/// </summary>
public static partial class Scenes
{
	/// <summary>sc_battle_pvp_entrance: the player's standing, the parties to swipe through, the fight's confirm,
	/// back and the honor list; the manager checks the level and the tickets first.</summary>
	public static BattlePvpEntranceManager PvpEntrance()
	{
		GameObject content = Content();
		GameObject info = Make("Member Info", content);
		BattlePvpEntrance.MemberInfoView infoView = info.AddComponent<BattlePvpEntrance.MemberInfoView>();
		infoView.labelHonorName = TitledLabel(info, "Honor Name");
		infoView.labelRecord = TitledLabel(info, "Record");
		infoView.labelPvpExp = TitledLabel(info, "Pvp Exp");
		infoView.labelUpToRankUp = Make("Label Up To Rank Up", info).AddComponent<UILabel>();
		infoView.sliderPvpExp = Make("Slider Pvp Exp", info).AddComponent<UISlider>();
		info.AddComponent<BattlePvpEntrance.MemberInfoController>().view = infoView;

		GameObject party = Make("Party", content);
		BattlePvpEntrance.PartyView partyView = party.AddComponent<BattlePvpEntrance.PartyView>();
		GameObject list = Make("Party List", party);
		list.AddComponent<UIPanel>();
		list.AddComponent<UIDraggablePanel>().scale = new Vector3(1f, 0f, 0f);
		PartyListView listView = list.AddComponent<PartyListView>();
		listView.parties = new GameObject[3];
		for (int i = 0; i < listView.parties.Length; i++)
		{
			listView.parties[i] = Make(i.ToString(), list);
			Make("Unit Icon List", listView.parties[i]).AddComponent<UIGrid>().cellWidth = 100f;
		}
		VELNELIXCenterOnArea area = list.AddComponent<VELNELIXCenterOnArea>();
		area.leftTopCorner = Make("Left Top Corner", party);
		area.leftTopCorner.transform.localPosition = new Vector3(-320f, 0f, 0f);
		area.rightBottomCorner = Make("Right Bottom Corner", party);
		area.rightBottomCorner.transform.localPosition = new Vector3(320f, 0f, 0f);
		DragPartyListController drag = list.AddComponent<DragPartyListController>();
		drag.listChild = new System.Collections.Generic.List<GameObject>(listView.parties);
		drag.viewGap = new Vector3(640f, 0f, 0f);
		partyView.partyListView = listView;
		partyView.arrowLeftEventListener = UIEventListener.Get(MakeButton("Arrow Left", party));
		partyView.arrowRightEventListener = UIEventListener.Get(MakeButton("Arrow Right", party));
		partyView.labelPartyIndex = Make("Label Party Index", party).AddComponent<UILabel>();
		partyView.labelPartyName = Make("Label Party Name", party).AddComponent<UILabel>();
		partyView.labelLeaderSkillName = Make("Label Leader Skill Name", party).AddComponent<UILabel>();
		partyView.labelLeaderSkillDesc = Make("Label Leader Skill Desc", party).AddComponent<UILabel>();
		partyView.btnConfirmEventListener = UIEventListener.Get(MakeButton("BtnConfirm", party));
		party.AddComponent<BattlePvpEntrance.PartyController>().view = partyView;

		GameObject others = Make("Others", content);
		BattlePvpEntrance.OthersView othersView = others.AddComponent<BattlePvpEntrance.OthersView>();
		othersView.btnBackEventListener = UIEventListener.Get(MakeButton("BtnBack", others));
		othersView.btnHonorListEventListener = UIEventListener.Get(MakeButton("BtnHonorList", others));
		others.AddComponent<BattlePvpEntrance.OthersController>().view = othersView;

		GameObject managerObject = Make("Manager", content);
		BattlePvpEntranceManager manager = managerObject.AddComponent<BattlePvpEntranceManager>();
		manager.apiBattlePvp = managerObject.AddComponent<APIBattlePvp>();
		manager.apiMemberMe = managerObject.AddComponent<APIMemberMe>();
		manager.apiMyProfileShow = managerObject.AddComponent<MyProfileShow>();
		content.SetActive(true);
		return manager;
	}

	/// <summary>A line of the player's standing: its title (the arrow follows the title's width) and its value.</summary>
	static UILabel TitledLabel(GameObject parent, string name)
	{
		GameObject line = Make(name, parent);
		Make("Label Title", line).AddComponent<UILabel>();
		Make("Sprite Arrow", line).AddComponent<UISprite>();
		return Make("Label Value", line).AddComponent<UILabel>();
	}
}
