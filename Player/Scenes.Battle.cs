using Pelsaza.Battle;
using UnityEngine;
using Velnelix.ServerAccess;

/// <summary>
/// The quest battle's level: the battle manager wired to the parties (slots with their units), the waves, the
/// fever and combo, the fight and skill queue, the system UI with its menu, and the tutorial's dialog.
/// </summary>
public static partial class Scenes
{
	/// <summary>Party slots: five units and the supporter.</summary>
	public const int PlayerSlots = 6;
	/// <summary>Enemies a wave holds at most.</summary>
	public const int EnemySlots = 5;

	/// <summary>sc_battle_quest: the battle as its scene holds it.</summary>
	public static BattleManager BattleQuest()
	{
		GameObject root = Make("Battle", Make("Content"));
		root.SetActive(false);
		EnemyWaveController waves = Waves(root);
		GameObject managerObject = Make("Manager", root);
		BattleManager manager = managerObject.AddComponent<BattleManager>();
		manager.enemyWaveController = waves;
		manager.actionDispatcher = managerObject.AddComponent<ObmeRioDispatcher>();

		GameObject background = Make("Background", root);
		manager.backgroundController = background.AddComponent<BackgroundController>();
		background.AddComponent<UITexture>();
		manager.backgroundController.backgroundLoader = background.AddComponent<ScenarioTextureLoader>();

		Make("Preparer", root).AddComponent<BattlePreparer>().bundleLoader = Make("Bundles", root).AddComponent<BundleLoader>();

		CountdownController countdown = Make("Countdown", root).AddComponent<CountdownController>();
		manager.countdownController = countdown;
		countdown.countdownView = countdown.gameObject.AddComponent<CountdownView>();
		countdown.countdownView.CDSliderHandler = Slider("Fever Gauge", countdown.gameObject);
		countdown.countdownView.timer = Make("Timer", countdown.gameObject).AddComponent<TimerBase>();
		countdown.fightButton = UIEventListener.Get(MakeButton("Fight Button", root));
		countdown.fightButton.gameObject.SetActive(false);
		GameObject fever = MakeButton("Fever", root);
		countdown.feverView = fever.AddComponent<FeverView>();
		countdown.feverView.feverBall = Make("Ball", fever).AddComponent<UISprite>();
		countdown.feverView.energyBar = Make("Energy", fever).AddComponent<UISprite>();
		countdown.feverView.feverBallÍGlow = Make("Ball Glow", fever);
		countdown.feverView.energyBarGlow = Make("Energy Glow", fever);
		countdown.feverView.energyGlow = Make("Glow", fever);
		countdown.feverView.feverTextReady = Make("Ready", fever);

		ComboController combo = Make("Combo", root).AddComponent<ComboController>();
		manager.comboController = combo;
		combo.comboView = Make("View", combo.gameObject);
		combo.comboElementViews = new ElementView[PlayerSlots];
		for (int i = 0; i < PlayerSlots; i++) combo.comboElementViews[i] = Element((i + 1).ToString(), combo.comboView);
		combo.comboView.SetActive(false);

		SkillCutSceneController cutScene = Make("Skill Cut Scene", root).AddComponent<SkillCutSceneController>();
		cutScene.cutSceneGameObject = Make("Cut Scene", cutScene.gameObject);
		cutScene.cutSceneGameObject.AddComponent<TweenScale>().enabled = false;
		cutScene.spriteRenderer = Make("Caster", cutScene.cutSceneGameObject).AddComponent<SpriteRenderer>();
		cutScene.skillName = Make("Skill Name", cutScene.cutSceneGameObject).AddComponent<UILabel>();
		cutScene.cutSceneGameObject.SetActive(false);

		SkillQueueController skillQueue = Make("Skill Queue", root).AddComponent<SkillQueueController>();
		manager.skillQueueController = skillQueue;
		SkillQueueView queueView = skillQueue.skillQueueView = skillQueue.gameObject.AddComponent<SkillQueueView>();
		queueView.queueRoot = Make("Queue", skillQueue.gameObject).transform;
		queueView.nextSkill = Make("Next Skill", skillQueue.gameObject);
		queueView.nextSkill.AddComponent<TweenPosition>().enabled = false;
		queueView.nextSkill.SetActive(false);
		queueView.unitIconSample = Make("Icon Sample", skillQueue.gameObject);
		UnitIconView icon = queueView.unitIconSample.AddComponent<UnitIconView>();
		icon.image = queueView.unitIconSample.AddComponent<SpriteRenderer>();
		icon.background = Make("Background", queueView.unitIconSample).AddComponent<SpriteRenderer>();
		icon.frame = Make("Frame", queueView.unitIconSample).AddComponent<SpriteRenderer>();
		queueView.unitIconSample.AddComponent<TweenScale>().enabled = false;
		queueView.unitIconSample.AddComponent<TweenAlpha>().enabled = false;
		queueView.unitIconProcSkillAnim = Make("Proc Anim", skillQueue.gameObject).AddComponent<AnimGroupHandler>();

		SkillInfoView skillInfo = Make("Skill Info", root).AddComponent<SkillInfoView>();
		skillInfo.SkillPanel = Make("Panel", skillInfo.gameObject);
		skillInfo.skillName = Make("Name", skillInfo.SkillPanel).AddComponent<UILabel>();
		skillInfo.skillLevel = Make("Level", skillInfo.SkillPanel).AddComponent<UILabel>();
		skillInfo.skillTurn = Make("Turn", skillInfo.SkillPanel).AddComponent<UILabel>();
		skillInfo.skillDescription = Make("Description", skillInfo.SkillPanel).AddComponent<UILabel>();
		skillInfo.SkillPanel.SetActive(false);

		BattleSystemUIController system = Make("System UI", root).AddComponent<BattleSystemUIController>();
		manager.systemUIController = system;
		system.victoryGameObject = Make("Victory", system.gameObject);
		system.victoryGameObject.AddComponent<TweenScale>().enabled = false;
		system.victoryGameObject.SetActive(false);
		system.animGroupMissionFail = Make("Mission Fail", system.gameObject).AddComponent<AnimGroupHandler>();
		system.animGroupMissionFail.gameObject.SetActive(false);
		system.apiMissionFail = system.gameObject.AddComponent<APIMissionFail>();
		system.menuView = Menu(system.gameObject);

		PlayerPartyController player = PlayerParty(root);
		player.systemController = system;
		player.countdownController = countdown;
		player.skillCutSceneController = cutScene;
		manager.playerPartyController = player;

		EnemyPartyController enemy = EnemyParty(root);
		enemy.menuView = system.menuView;
		enemy.skillCutSceneController = cutScene;
		manager.enemyPartyController = enemy;

		FightController fight = Make("Fight", root).AddComponent<FightController>();
		manager.fightController = fight;
		fight.skillQueueController = skillQueue;
		fight.targetSelector = fight.gameObject.AddComponent<TargetSelectionController>();
		fight.effectController = fight.gameObject.AddComponent<EffectController>();

		MakeButton("Skip", root).AddComponent<ButtonSkipBattle>();
		GameObject speed = MakeButton("Speed", root);
		speed.AddComponent<ButtonChangeBattleSpeed>().buttonLabel = Make("Label", speed).AddComponent<UILabel>();
		MakeButton("Log", root).AddComponent<ButtonLog>();
		GameObject log = Make("Log View", root);
		log.tag = "Log View";
		log.AddComponent<LogView>().pauseWhenLogDisplayed = true;
		log.AddComponent<LogController>();
		BattleTutorial(root, system.menuView.helpView, new GameObject[] { player.gameObject, enemy.gameObject, fever, countdown.fightButton.gameObject, system.menuView.helpView.gameObject });
		root.SetActive(true);
		return manager;
	}

	static SliderHandler Slider(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UISlider>();
		Make("Foreground", go).AddComponent<UISprite>();
		return go.AddComponent<SliderHandler>();
	}

	static ElementView Element(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<SpriteRenderer>();
		ElementView element = go.AddComponent<ElementView>();
		element.labelIndex = Make("Index", go).AddComponent<UILabel>();
		return element;
	}

	static StatusfView Status(GameObject parent)
	{
		StatusfView status = Make("Status", parent).AddComponent<StatusfView>();
		status.statusIcons = new Sprite[0];
		foreach (string name in new[] { "Buff", "Debuff" })
		{
			GameObject carousel = Make(name, status.gameObject);
			carousel.AddComponent<SpriteRenderer>();
			SpriteCarousel sprites = carousel.AddComponent<SpriteCarousel>();
			if (name == "Buff") status.buffCarousel = sprites; else status.deBuffCarousel = sprites;
		}
		return status;
	}

	/// <summary>The player's party: six slots, each with its unit's card, element frame, HP bar, skill button.</summary>
	static PlayerPartyController PlayerParty(GameObject root)
	{
		GameObject party = Make("Player Party", root);
		PlayerPartyController controller = party.AddComponent<PlayerPartyController>();
		controller.feverMax = 10;
		PlayerUnitPartyView view = party.AddComponent<PlayerUnitPartyView>();
		controller.partyView = view;
		view.partyEffectPosition = Make("Effect Position", party);
		view.unitViews = new UnitView[PlayerSlots];
		view.aimIconViews = new PlayerAimIconView[PlayerSlots];
		controller.unitControllers = new Pelsaza.Battle.UnitController[PlayerSlots];
		for (int i = 0; i < PlayerSlots; i++)
		{
			GameObject slot = Make((i + 1).ToString(), party);
			GameObject unit = Make("Unit", slot);
			unit.AddComponent<BoxCollider>();
			PlayerUnitView unitView = unit.AddComponent<PlayerUnitView>();
			controller.unitControllers[i] = unit.AddComponent<PlayerUnitController>();
			unitView.dragDropItemSwitch = unit.AddComponent<DragDropItemSwitch>();
			unit.AddComponent<DragDropContainer>();
			GameObject card = unitView.unitCard = Make("Unit Card", unit);
			GameObject sprite = Make("Sprite", card);
			unitView.unitSprite = sprite.AddComponent<SpriteRenderer>();
			unitView.unitSpriteLoader = sprite.AddComponent<BattleSpriteBundleLoader>();
			unitView.unitSpriteLoader.bundlePath = "units";
			unitView.elementView = Element("Element", card);
			unitView.elementFrameSpriteLoader = Element("Frame", card);
			unitView.elementFrameSpriteLoader.frameForSkillReadyEffect = Make("Glow", unitView.elementFrameSpriteLoader.gameObject).AddComponent<SpriteRenderer>();
			unitView.elementFrameSpriteLoader.gameObject.AddComponent<TweenRotation>().enabled = false;
			unitView.brokenGlassRenderer = Make("Broken Glass", card).AddComponent<SpriteRenderer>();
			unitView.healthBarHandler = Slider("Health Point", card);
			unitView.statusView = Status(card);
			GameObject effects = Make("Effects", unit);
			unitView.comboMatchedEffect = Make("Combo Matched", effects);
			GameObject bonus = Make("Damage Bonus", unit);
			unitView.damageBonusAnimator = bonus.AddComponent<NGUILabelAnimatingNumber>();
			((NGUILabelAnimatingNumber)unitView.damageBonusAnimator).labelNumber = bonus.AddComponent<UILabel>();
			unitView.skillReadyClickable = Make("Skill Ready Clickable", effects);
			unitView.skillReady = Make("Skill Ready", effects);
			GameObject skill = Make("Skill", unit);
			skill.AddComponent<BoxCollider>();
			unitView.skillProcEventListener = UIEventListener.Get(skill);
			unitView.reviveAnimHandler = Make("Revive", effects).AddComponent<AnimGroupHandler>();
			foreach (Transform state in effects.transform) state.gameObject.SetActive(false);
			unitView.actionView = Make("Action", unit).AddComponent<ActionView>();
			unitView.labelUnitId = Make("Unit Id", unit).AddComponent<UILabel>();
			unitView.emptySlot = Make("Empty", slot);
			view.unitViews[i] = unitView;
			GameObject aim = Make("Aim " + (i + 1), root);
			view.aimIconViews[i] = aim.AddComponent<PlayerAimIconView>();
			view.aimIconViews[i].labelAimNum = aim.AddComponent<UILabel>();
		}
		ComboCountingView counting = controller.comboCountingView = Make("Combo Counting", root).AddComponent<ComboCountingView>();
		counting.gameObject.AddComponent<TweenScale>().enabled = false;
		counting.labelDamageBonus = Make("Damage Bonus", counting.gameObject).AddComponent<UILabel>();
		counting.labelHealBonus = Make("Heal Bonus", counting.gameObject).AddComponent<UILabel>();
		counting.damageBonusTweener = counting.labelDamageBonus.gameObject.AddComponent<TweenScale>();
		counting.healBonusTweener = counting.labelHealBonus.gameObject.AddComponent<TweenScale>();
		counting.countingNumber = Make("Count", counting.gameObject).AddComponent<NGUISpriteNumberGenerator>();
		counting.countingNumber.arranger = counting.countingNumber.gameObject.AddComponent<AlignNGUISpriteChildren>();
		counting.gameObject.SetActive(false);
		return controller;
	}

	/// <summary>The enemies' party: its unit controllers, and the view that each wave's pattern fills with slots.</summary>
	static EnemyPartyController EnemyParty(GameObject root)
	{
		GameObject party = Make("Enemy Party", root);
		EnemyPartyController controller = party.AddComponent<EnemyPartyController>();
		controller.unitControllers = new Pelsaza.Battle.UnitController[EnemySlots];
		GameObject units = Make("Units", party);
		for (int i = 0; i < EnemySlots; i++) controller.unitControllers[i] = Make((i + 1).ToString(), units).AddComponent<EnemyUnitController>();
		EnemyUnitPartyView view = Make("View", party).AddComponent<EnemyUnitPartyView>();
		view.unitViews = new UnitView[0];
		view.rootPatternLayout = Make("Patterns", party).transform;
		view.partyEffectPosition = Make("Effect Position", party);
		controller.partyView = view;
		return controller;
	}

	/// <summary>The waves: "n / total" and the boss warning.</summary>
	static EnemyWaveController Waves(GameObject root)
	{
		EnemyWaveController waves = Make("Waves", root).AddComponent<EnemyWaveController>();
		GameObject view = Make("Wave View", waves.gameObject);
		view.AddComponent<TweenAlpha>().enabled = false;
		view.AddComponent<TweenScale>().enabled = false;
		EnemyWaveView waveView = waves.enemyWaveView = view.AddComponent<EnemyWaveView>();
		waveView.labelWave = Make("Label", view).AddComponent<UILabel>();
		waveView.background = Make("Background", view).AddComponent<UISprite>();
		waveView.waveChange = Make("Wave Change", view);
		waveView.waveChange.AddComponent<TweenAlpha>().enabled = false;
		waveView.waveChange.AddComponent<TweenScale>().enabled = false;
		waves.bossWarning = Make("Boss Warning", waves.gameObject);
		waves.bossWarning.AddComponent<AnimGroupHandler>();
		Make("Text", waves.bossWarning).AddComponent<TweenAlpha>().enabled = false;
		waves.bossWarning.SetActive(false);
		waves.topWarning = Make("Top Warning", waves.gameObject);
		waves.bottomWarning = Make("Bottom Warning", waves.gameObject);
		return waves;
	}

	/// <summary>The battle menu: help, reward preview, the party's info, give up.</summary>
	static MenuView Menu(GameObject parent)
	{
		MenuView menu = Make("Menu", parent).AddComponent<MenuView>();
		menu.menuButton = UIEventListener.Get(MakeButton("Menu Button", menu.gameObject));
		menu.menuContainer = Make("Menu Container", menu.gameObject);
		menu.rewardPreviewButton = UIEventListener.Get(MakeButton("Reward Preview", menu.menuContainer));
		menu.partyInfoButton = UIEventListener.Get(MakeButton("Party Info", menu.menuContainer));
		menu.helpButton = UIEventListener.Get(MakeButton("Help", menu.menuContainer));
		menu.giveUpButton = UIEventListener.Get(MakeButton("Give Up", menu.menuContainer));
		menu.menuCloseButton = UIEventListener.Get(BackSound(MakeButton("Close", menu.menuContainer)));
		menu.helpContainer = Make("Help Container", menu.gameObject);
		menu.helpCloseButton = UIEventListener.Get(BackSound(MakeButton("Close", menu.helpContainer)));
		menu.rewardPreviewContainer = Make("Reward Preview Container", menu.gameObject);
		menu.rewardPreviewCloseButton = UIEventListener.Get(BackSound(MakeButton("Close", menu.rewardPreviewContainer)));
		menu.rewardItemRoot = Make("Rewards", menu.rewardPreviewContainer).transform;
		for (int i = 0; i < 10; i++)
		{
			GameObject item = Make(i.ToString(), menu.rewardItemRoot.gameObject);
			Make("Icon", item).AddComponent<SpriteRenderer>();
			Make("Background", item).AddComponent<SpriteRenderer>();
		}
		menu.partyInfoContainer = Make("Party Info Container", menu.gameObject);
		menu.partyInfoCloseButton = UIEventListener.Get(BackSound(MakeButton("Close", menu.partyInfoContainer)));
		menu.battleChecker = BattleCheck(menu.gameObject);
		menu.battleCheck = menu.battleChecker.gameObject;
		((GameObject)Object.Instantiate(menu.battleChecker.battleCheckUnitPrefab)).transform.parent = menu.battleChecker.unitListRoot;
		BattleHelpView help = menu.helpView = Make("Help", menu.gameObject).AddComponent<BattleHelpView>();
		help.abnormalStatus = Make("Abnormal Status", help.gameObject);
		help.elementRules = Make("Element Rules", help.gameObject);
		help.tutorialElementRules = Make("Tutorial Element Rules", help.gameObject);
		help.background = MakeButton("Background", help.gameObject);
		help.eventListener = UIEventListener.Get(help.background);
		foreach (GameObject go in new[] { menu.menuContainer, menu.helpContainer, menu.rewardPreviewContainer, menu.partyInfoContainer, help.abnormalStatus, help.elementRules, help.tutorialElementRules, help.background }) go.SetActive(false);
		return menu;
	}

	/// <summary>The tutorial's dialog over the battle and the parts it points at; the scene drops it once the tutorial is done.</summary>
	static void BattleTutorial(GameObject root, BattleHelpView help, GameObject[] components)
	{
		GameObject tutorial = Make("Tutorial", root);
		tutorial.AddComponent<TutorialComponent>();
		TutorialUIController ui = tutorial.AddComponent<TutorialUIController>();
		ui.battleHelpView = help;
		ui.elementRuleWedget = Make("Element Rule", tutorial);
		ui.tutorialUIView = tutorial.AddComponent<TutorialUIView>();
		ui.tutorialUIView.tutorialComponentsPool = components;
		GameObject dialog = Make("Dialog", tutorial);
		ScenarioContentHandler content = dialog.AddComponent<ScenarioContentHandler>();
		content.dialogLabel = Make("Label", dialog).AddComponent<UILabel>();
		TutorialScenarioController scenario = tutorial.AddComponent<TutorialScenarioController>();
		scenario.scenarioHandler = content;
		dialog.SetActive(false);
		TutorialStepController steps = tutorial.AddComponent<TutorialStepController>();
		steps.tutorialUIController = ui;
		steps.tutorialScenarioController = scenario;
	}

	/// <summary>sc_battle_reward: the mission's result (money, experience, level up, stage clear) with its requests;
	/// a tap goes back to the quest.</summary>
	public static BattleResult BattleReward()
	{
		GameObject root = Make("BattleReward", Make("Content"));
		root.SetActive(false);
		BattleResult result = root.AddComponent<BattleResult>();
		APIMissionSuccess success = result.api_success = Make("APIMissionSuccess", root).AddComponent<APIMissionSuccess>();
		success.apiStoryProcress = success.gameObject.AddComponent<APIStoryProcess>();
		success.apiMemberMe = success.gameObject.AddComponent<APIMemberMe>();
		success.apiQuestStory = success.gameObject.AddComponent<APIQuestStory>();
		success.apiUnitList = success.gameObject.AddComponent<UnitList>();
		result.api_unit = root.AddComponent<ShowUnit>();
		result.lbl_name = Make("Mission Name", root).AddComponent<UILabel>();
		result.lbl_money = Make("Money", root).AddComponent<UILabel>();
		result.lbl_exp = Make("Exp", root).AddComponent<UILabel>();
		result.lbl_exp_require = Make("Exp Require", root).AddComponent<UILabel>();
		result.sld_exp_require = Make("Exp Bar", root).AddComponent<UISlider>();
		result.obj_Levelup = Make("Level Up", root);
		result.obj_Levelup.AddComponent<AnimGroupHandler>();
		result.pnl_detail = Make("Detail", root).AddComponent<UIPanel>();
		result.lbl_detail = Make("Label", result.pnl_detail.gameObject).AddComponent<UILabel>();
		result.lbl_recover = Make("Recover", result.pnl_detail.gameObject).AddComponent<UILabel>();
		result.pnl_unit = Make("Units", root).AddComponent<UIPanel>();
		result.parentGrid = Make("Grid", result.pnl_unit.gameObject);
		result.childPrefab = Prefabs.BattleRewardItem();
		result.reward_count_panel = Make("Reward Count", root);
		result.lightEffect = Make("Light", root);
		result.animationClear = Make("Stage Clear", root);
		result.animationGet = Make("Get", root);
		foreach (GameObject go in new[] { result.lbl_money.gameObject, result.lbl_exp.gameObject, result.lbl_detail.gameObject, result.lbl_recover.gameObject, result.reward_count_panel, result.lightEffect, result.animationClear, result.animationGet })
		{
			go.SetActive(false);
			go.AddComponent<TweenScale>().enabled = false;
		}
		result.animationClear.AddComponent<AnimGroupHandler>();
		result.animationGet.AddComponent<AnimGroupHandler>();
		result.skipButton = MakeButton("Skip", root);
		MakeButton("TapArea", root).AddComponent<BattleRewardTap>();
		root.SetActive(true);
		return result;
	}
}
