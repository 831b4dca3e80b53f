using Pelsaza.Battle;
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
		othersView.btnBackEventListener = UIEventListener.Get(BackSound(MakeButton("BtnBack", others)));
		othersView.btnHonorListEventListener = UIEventListener.Get(MakeButton("BtnHonorList", others));
		MakeButton("BtnRanking", others).AddComponent<BtnChangeContent>().contentName = "sc_ranking";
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
	/// <summary>sc_pvp_battle: both parties' views (the rival's named "Enemy Party View", as the replay looks for it),
	/// the party intro with its skip button, the replay of the record, the win or lose mark.</summary>
	public static PVPBattleManager PvpBattle()
	{
		GameObject content = Content();
		GameObject managerObject = Make("PVPBattleManager", content);
		PVPBattleManager manager = managerObject.AddComponent<PVPBattleManager>();
		manager.actionDispatcher = managerObject.AddComponent<ObmeRioDispatcher>();
		SkillCutSceneController cutScene = Make("Skill Cut Scene", content).AddComponent<SkillCutSceneController>();
		cutScene.cutSceneGameObject = Make("Cut Scene", cutScene.gameObject);
		cutScene.spriteRenderer = Make("Caster", cutScene.cutSceneGameObject).AddComponent<SpriteRenderer>();
		cutScene.skillName = Make("Label Skill Name", cutScene.cutSceneGameObject).AddComponent<UILabel>();
		cutScene.cutSceneGameObject.SetActive(false);
		manager.playerPartyController = BattleParty(content, "Player Party View", cutScene);
		manager.enemyPartyController = BattleParty(content, "Enemy Party View", cutScene);

		GameObject info = Make("Party Info", content);
		PartyInfoController infoController = info.AddComponent<PartyInfoController>();
		infoController.rootGO = info;
		infoController.backgroundGO = Make("Background", info);
		infoController.backgroundGO.AddComponent<TweenAlpha>().enabled = false;
		infoController.battleStartGO = Make("Battle Start", info);
		infoController.playerPartyInfoGO = Make("Player", info);
		infoController.playerPartyInfoView = PartyInfo(infoController.playerPartyInfoGO);
		infoController.enemyPartyInfoGO = Make("Rival", info);
		infoController.rivalPartyInfoView = PartyInfo(infoController.enemyPartyInfoGO);
		infoController.buttonSkipBattleGO = MakeButton("BtnSkip", content);
		infoController.buttonSkipBattleGO.AddComponent<ButtonPVPSkipBattle>();
		infoController.buttonSkipBattleGO.SetActive(false);
		manager.partyInfoUIController = infoController;

		GameObject log = Make("Battle Log", content);
		PVPBattleLogController logController = log.AddComponent<PVPBattleLogController>();
		logController.log = Make("Label Log", log).AddComponent<UILabel>();
		logController.turnView = Make("Turn", log).AddComponent<TurnView>();
		logController.turnView.label = Make("Label Turn", logController.turnView.gameObject).AddComponent<UILabel>();
		logController.turnView.tweener = logController.turnView.gameObject.AddComponent<TweenAlpha>();
		logController.turnView.tweener.enabled = false;
		GameObject result = Make("Result", content);
		PVPResultController resultController = result.AddComponent<PVPResultController>();
		resultController.spriteWin = BlankSprite("pvp_win");
		resultController.spriteLose = BlankSprite("pvp_lose");
		resultController.spriteRendererResult = Make("Result Mark", result).AddComponent<SpriteRenderer>();
		TweenScale resultTween = resultController.spriteRendererResult.gameObject.AddComponent<TweenScale>();
		resultTween.enabled = false;
		resultTween.from = Vector3.zero;
		resultTween.to = Vector3.one;
		logController.resultController = resultController;
		manager.battleLogController = logController;
		content.SetActive(true);
		return manager;
	}

	/// <summary>sc_battle_pvp_result: both players' info, the battle points with their slider, the rewards and the
	/// rank-up in turn, then leave and again. The manager sends its first states as it wakes, so it wakes last.</summary>
	public static BattlePvpResultManager PvpResult()
	{
		GameObject content = Content();
		GameObject ui = Make("UI", content);
		BattlePvpResult.UIView uiView = ui.AddComponent<BattlePvpResult.UIView>();
		uiView.screenBlockerEventListener = UIEventListener.Get(MakeButton("Screen Blocker", ui));
		ui.AddComponent<BattlePvpResult.UIController>().view = uiView;

		GameObject members = Make("Member Info List", content);
		BattlePvpResult.MemberInfoListView membersView = members.AddComponent<BattlePvpResult.MemberInfoListView>();
		membersView.prefabMemberInfoView = Prefabs.PvpResultMemberInfo();
		members.AddComponent<BattlePvpResult.MemberInfoListController>().view = membersView;

		GameObject rewards = Make("Reward Info", content);
		BattlePvpResult.RewardInfoView rewardsView = rewards.AddComponent<BattlePvpResult.RewardInfoView>();
		GameObject slider = Make("Battle Point", rewards);
		rewardsView.battlePointSliderView = slider.AddComponent<BattlePvpResult.BattlePointSliderView>();
		rewardsView.battlePointSliderView.labelCurrent = Make("Label Current", slider).AddComponent<UILabel>();
		rewardsView.battlePointSliderView.labelUpToRankUp = Make("Label Up To Rank Up", slider).AddComponent<UILabel>();
		rewardsView.battlePointSliderView.sliderPercentage = Make("Slider", slider).AddComponent<UISlider>();
		BattlePvpResult.BattlePointSliderController sliderController = slider.AddComponent<BattlePvpResult.BattlePointSliderController>();
		sliderController.view = rewardsView.battlePointSliderView;
		rewardsView.rewardView = Make("Rewards", rewards).AddComponent<BattlePvpResult.RewardView>();
		rewardsView.rewardView.prefabRewardTitle = Prefabs.PvpRewardTitle();
		rewardsView.rewardView.prefabRewardDetail = Prefabs.PvpRewardDetail();
		GameObject buttons = Make("Buttons", rewards);
		rewardsView.buttonListView = buttons.AddComponent<BattlePvpResult.ButtonListView>();
		rewardsView.buttonListView.btnLeaveEventListener = UIEventListener.Get(MakeButton("BtnLeave", buttons));
		rewardsView.buttonListView.btnTryAgainEventListener = UIEventListener.Get(MakeButton("BtnAgain", buttons));
		buttons.SetActive(false);
		BattlePvpResult.RewardInfoController rewardsController = rewards.AddComponent<BattlePvpResult.RewardInfoController>();
		rewardsController.view = rewardsView;
		rewardsController.battlePointSliderCtrl = sliderController;

		BattlePvpResultManager manager = Make("Manager", content).AddComponent<BattlePvpResultManager>();
		content.SetActive(true);
		return manager;
	}

	/// <summary>sc_battle_pvp_honor_list: each honor level with its name, the points it needs and its rewards; back
	/// to the entrance.</summary>
	public static BattlePvpHonorListManager PvpHonorList()
	{
		GameObject content = Content();
		GameObject list = Make("Reward List", content);
		list.AddComponent<ShowUnit>();
		BattlePvpHonorList.RewardListView listView = list.AddComponent<BattlePvpHonorList.RewardListView>();
		listView.prefabReward = Prefabs.PvpHonorReward();
		list.AddComponent<BattlePvpHonorList.RewardListController>().view = listView;
		GameObject others = Make("Others", content);
		BattlePvpHonorList.OthersView othersView = others.AddComponent<BattlePvpHonorList.OthersView>();
		othersView.btnBackEventListener = UIEventListener.Get(BackSound(MakeButton("BtnBack", others)));
		others.AddComponent<BattlePvpHonorList.OthersController>().view = othersView;
		BattlePvpHonorListManager manager = Make("Manager", content).AddComponent<BattlePvpHonorListManager>();
		content.SetActive(true);
		return manager;
	}

	/// <summary>sc_ranking: the tabs (weekly, friends, total), the weekly bar with this week's and last week's
	/// buttons and the player's own line, the grid of players.</summary>
	public static RankingManager Ranking()
	{
		GameObject content = Content();
		GameObject tabs = Make("Tabs", content);
		UISprite[] tabBgs = new UISprite[3];
		string[] names = { "Weekly", "Friend", "Total" };
		for (int i = 0; i < tabBgs.Length; i++)
		{
			GameObject tab = MakeMessageButton("Tab " + names[i], "Ranking.Tab", tabs);
			tab.GetComponent<ButtonMessageHandler>().messageValue = i.ToString();
			tabBgs[i] = tab.GetComponent<UISprite>();
		}
		GameObject weekly = Make("Weekly Bar", content);
		Make("Date Title", weekly).AddComponent<UILabel>();
		GameObject title = Make("Title Bar", weekly);
		Make("King Name", title).AddComponent<UILabel>();
		Make("Score Title", title).AddComponent<UILabel>();
		GameObject result = Make("Battle Result", title);
		Make("Won Count", result).AddComponent<UILabel>();
		Make("Lost Count", result).AddComponent<UILabel>();
		GameObject currWeek = MakeMessageButton("Curr Week Button", "Ranking.CurrWeekClick", weekly);
		GameObject prevWeek = MakeMessageButton("Prev Week Button", "Ranking.PrevWeekClick", weekly);
		// last week shown: this week's button; this week shown: last week's button
		GameObjectActiveHandler currWeekShown = weekly.AddComponent<GameObjectActiveHandler>();
		currWeekShown.messageName = "Ranking.PrevWeek";
		currWeekShown.gameObjs = new[] { currWeek };
		GameObjectActiveHandler prevWeekShown = weekly.AddComponent<GameObjectActiveHandler>();
		prevWeekShown.messageName = "Ranking.CurrWeek";
		prevWeekShown.gameObjs = new[] { prevWeek };
		GameObject persons = Make("Persons", content);
		persons.AddComponent<UIGrid>().cellHeight = 120f;
		persons.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;

		RankingManager manager = Make("RankingManager", content).AddComponent<RankingManager>();
		manager.tabBgs = tabBgs;
		manager.weeklyBar = weekly;
		manager.cameraTopLeft = Make("Camera Top Left", content);
		manager.api = manager.gameObject.AddComponent<Ranking>();
		manager.prefPersionRecord = Prefabs.PvpRankingRecord();
		manager.rootPersons = persons;
		manager.dragCamera = Make("Drag Camera", content).transform;
		content.SetActive(true);
		return manager;
	}

	/// <summary>A party's five slots, each with its unit view, and the party's controller.</summary>
	static PlayerPartyController BattleParty(GameObject parent, string name, SkillCutSceneController cutScene)
	{
		GameObject view = Make(name, parent);
		PlayerUnitPartyView partyView = view.AddComponent<PlayerUnitPartyView>();
		partyView.partyEffectPosition = Make("Party Effect Position", view);
		partyView.unitViews = new UnitView[5];
		Pelsaza.Battle.UnitController[] controllers = new Pelsaza.Battle.UnitController[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = Make((i + 1).ToString(), view);
			controllers[i] = slot.AddComponent<PlayerUnitController>();
			partyView.unitViews[i] = BattleUnitView(slot);
		}
		PlayerPartyController party = view.AddComponent<PlayerPartyController>();
		party.partyView = partyView;
		party.unitControllers = controllers;
		party.skillCutSceneController = cutScene;
		return party;
	}

	/// <summary>A unit's view in a slot: its card and picture, element and frame, status icons, health bar, the
	/// numbers of what it takes.</summary>
	static PlayerUnitView BattleUnitView(GameObject slot)
	{
		GameObject unit = Make("Unit", slot);
		unit.AddComponent<BoxCollider>();
		unit.AddComponent<DragDropContainer>();
		PlayerUnitView view = unit.AddComponent<PlayerUnitView>();
		view.dragDropItemSwitch = unit.AddComponent<DragDropItemSwitch>();
		view.unitCard = Make("Unit Card", unit);
		GameObject picture = Make("Unit Sprite", view.unitCard);
		view.unitSprite = picture.AddComponent<SpriteRenderer>();
		view.unitSpriteLoader = picture.AddComponent<BattleSpriteBundleLoader>();
		view.unitSpriteLoader.bundlePath = "units";
		view.elementView = MakeElementView(unit, "Element", Pelsaza.Battle.ElementView.FrameStyle.Quest);
		view.elementView.labelIndex = Make("Label Index", view.elementView.gameObject).AddComponent<UILabel>();
		view.elementFrameSpriteLoader = MakeElementView(unit, "Element Frame", Pelsaza.Battle.ElementView.FrameStyle.PVP);
		view.elementFrameSpriteLoader.gameObject.AddComponent<TweenRotation>().enabled = false;
		GameObject status = Make("Status", unit);
		view.statusView = status.AddComponent<StatusfView>();
		view.statusView.buffCarousel = Carousel(status, "Buff");
		view.statusView.deBuffCarousel = Carousel(status, "Debuff");
		view.statusView.statusIcons = new Sprite[13];
		for (int i = 0; i < 13; i++) view.statusView.statusIcons[i] = BlankSprite("Status_" + (i + 1).ToString("D2"));
		GameObject hp = Make("HP Bar", unit);
		hp.AddComponent<UISlider>();
		view.healthBarHandler = hp.AddComponent<SliderHandler>();
		view.damageValueView = DamageValue(unit, "Damage Value");
		view.actionView = Make("Action", unit).AddComponent<ActionView>();
		view.actionView.damageValueView = DamageValue(view.actionView.gameObject, "Damage Value");
		view.brokenGlassRenderer = Make("Broken Glass", unit).AddComponent<SpriteRenderer>();
		view.skillReady = Make("Skill Ready", unit);
		view.skillReadyClickable = Make("Skill Ready Clickable", unit);
		view.labelUnitId = Make("Label Unit Id", unit).AddComponent<UILabel>();
		return view;
	}

	static ElementView MakeElementView(GameObject parent, string name, ElementView.FrameStyle style)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<SpriteRenderer>();
		ElementView element = go.AddComponent<ElementView>();
		element.frameStyle = style;
		element.frameForSkillReadyEffect = Make("Skill Ready Frame", go).AddComponent<SpriteRenderer>();
		return element;
	}

	static SpriteCarousel Carousel(GameObject parent, string name)
	{
		GameObject go = Make(name, parent);
		SpriteCarousel carousel = go.AddComponent<SpriteCarousel>();
		carousel.iconSpriteRenderer = go.AddComponent<SpriteRenderer>();
		go.SetActive(false);
		return carousel;
	}

	/// <summary>A number that pops up: the label and its tween.</summary>
	static DamageValueView DamageValue(GameObject parent, string name)
	{
		GameObject go = Make(name, parent);
		DamageValueView view = go.AddComponent<DamageValueView>();
		view.labelValue = Make("Label Value", go).AddComponent<UILabel>();
		TweenScale tween = go.AddComponent<TweenScale>();
		tween.enabled = false;
		tween.from = Vector3.one * 2f;
		tween.to = Vector3.one;
		go.SetActive(false);
		return view;
	}

	/// <summary>A side of the party intro: the player's name, level, honor and its mark, record, the leader's icon.</summary>
	static PartyInfoView PartyInfo(GameObject side)
	{
		PartyInfoView view = side.AddComponent<PartyInfoView>();
		TweenPosition tween = side.AddComponent<TweenPosition>();
		tween.enabled = false;
		view.memberName = Make("Label Name", side).AddComponent<UILabel>();
		view.memberLevel = Make("Label Level", side).AddComponent<UILabel>();
		view.honor = Make("Label Honor", side).AddComponent<UILabel>();
		view.record = Make("Label Record", side).AddComponent<UILabel>();
		GameObject icon = (GameObject)Object.Instantiate(Resources.Load("Prefab/UnitIcon/Unit Icon"));
		icon.name = "Leader Icon";
		icon.transform.parent = side.transform;
		view.unitIconHandler = icon.GetComponent<UnitIconHandler>();
		HonerMarkView mark = Make("Honor Mark", side).AddComponent<HonerMarkView>();
		mark.spriteRenderer = mark.gameObject.AddComponent<SpriteRenderer>();
		mark.honerSprites = new Sprite[10];
		for (int i = 0; i < mark.honerSprites.Length; i++) mark.honerSprites[i] = BlankSprite("rank_" + (i + 1));
		view.honorMarkView = mark;
		return view;
	}

	/// <summary>A blank placeholder sprite of the name.</summary>
	static Sprite BlankSprite(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}
}
