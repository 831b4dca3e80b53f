using System.Linq;
using GALVOVAN.ViewUnitList;
using UnityEngine;
using Xunit;

/// <summary>The unit pages, reached from the home screen's deck page.</summary>
public class UnitsTests : GameTest
{
	/// <summary>The player lands home, opens the deck page, then the page its button names.</summary>
	static void OpenFromDeck(string button, string level)
	{
		LandHome();
		Tap(Find("CommonUI/BottomUI/BtnDeck"));
		RunUntil(() => Find("Content/" + button) != null, "the deck page shows");
		Host.Frames(2);
		Tap(Find("Content/" + button));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == level, level + " loads");
		Host.Frames(5);
	}

	/// <summary>A first visit shows the page's tip; closing it goes back to the page, which a later visit shows at once.</summary>
	static void CloseTip(string tip, string level)
	{
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == tip, "the tip shows");
		Host.Frames(2);
		UniWebView webView = Find("Content/WebView").GetComponent<UniWebView>();
		Assert.Equal("http://help.example/webview/en_US/" + tip.Substring(3) + "/", webView.loadedUrl);
		webView.ReceiveMessageFromPage("uniwebview://close");
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == level, level + " loads again");
		Host.Frames(5);
	}

	/// <summary>The member unit ids of the icons the list shows, in their order on the grid.</summary>
	static string[] Shown()
	{
		return UnitListManager.Instance.unitListController.view.unitCellList.Where(c => c.gameObject.activeSelf)
			.OrderBy(c => -c.transform.localPosition.y).ThenBy(c => c.transform.localPosition.x).Select(c => c.UnitData.member_unit_id).ToArray();
	}

	/// <summary>The filter's icon and the sort's label on the page's filter and sort button.</summary>
	static string Status() { return Find("Content/BtnFilterAndSort").GetComponent<UISprite>().spriteName + " " + Text("Content/BtnFilterAndSort/Label Sort"); }

	static void Choose(string button)
	{
		Tap(Find("Content/DialogFilterAndSort/" + button));
		Host.Frame();
	}

	[Fact]
	public void UnitListShowsTheUnitsWithIconsSortsFiltersAndRemembers()
	{
		OpenFromDeck("BtnUnit", "sc_unit");

		Assert.Equal(new[] { "507", "506", "505", "504", "503", "502", "501" }, Shown());
		Assert.Equal("7/100", Text("Content/Label Count"));
		// each unit's icon shows its picture
		RunUntil(() => UnitListManager.Instance.unitListController.view.unitCellList.All(c => c.GetComponentInChildren<UnitIconHandler>()?.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite?.name == c.UnitData.unit_id + "_icon"), "every icon shows its unit");

		// the chosen filter and sort can't be pressed again; the page's button shows them
		Assert.Equal("Filter None,Sort member_unit_id", Unpressable("Content/DialogFilterAndSort"));
		Assert.Equal("ico_element_all Newest", Status());
		Choose("Sort unit_level");
		Choose("BtnConfirm");
		Assert.Equal(new[] { "504", "502", "503", "505", "507", "501", "506" }, Shown());
		Assert.Equal("Filter None,Sort unit_level", Unpressable("Content/DialogFilterAndSort"));
		Assert.Equal("ico_element_all Level", Status());

		Choose("Filter Water");
		Choose("BtnConfirm");
		Assert.Equal(new[] { "502", "505" }, Shown());
		Assert.Equal("2/100", Text("Content/Label Count"));
		Assert.Equal("Filter Water,Sort unit_level", Unpressable("Content/DialogFilterAndSort"));
		Assert.Equal("ico_element_2 Level", Status());

		Tap(Find("Content/BtnBack"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_deck", "the deck page loads");
		Host.Frames(2);
		Tap(Find("Content/BtnUnit"));
		RunUntil(() => Find("Content/Label Count") != null, "the unit list loads again");
		Host.Frames(5);
		Assert.Equal(new[] { "502", "505" }, Shown());
		Assert.Equal("Water", PlayerPrefs.GetString("UnitFilterField"));
		Assert.Equal("Filter Water,Sort unit_level", Unpressable("Content/DialogFilterAndSort"));
	}

	static UnitListCell Cell(string memberUnitId)
	{
		return UnitListManager.Instance.unitListController.view.unitCellList.Single(c => c.UnitData.member_unit_id == memberUnitId);
	}

	const string Protect = "Content/UnitDetail/Top Area/Button Set Protected";

	/// <summary>The protect button's label, its sprite and its lock mark's sprite.</summary>
	static string Protection()
	{
		return Text(Protect + "/Label") + " " + Find(Protect + "/Background").GetComponent<UISprite>().spriteName + " " + Find(Protect + "/Sprite Lock").GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void TappedUnitShowsItsDetailAndProtectionFollowsTheServer()
	{
		OpenFromDeck("BtnUnit", "sc_unit");

		Tap(Cell("503").gameObject);
		RunUntil(() => Find("Content/UnitDetail").transform.localPosition.x == 0f, "the detail shows");
		Assert.Equal("Kaede", Text("Content/UnitDetail/Label unit_name"));
		Assert.Equal("3", Text("Content/UnitDetail/Label unit_level"));
		Assert.Equal("4", Text("Content/UnitDetail/Label rarity"));
		Assert.Equal("Ember Lance", Text("Content/UnitDetail/Label skill_name"));
		Assert.Equal("Ember", Text("Content/UnitDetail/Paramters/Leader Skill/Label Leader Skill"));
		Assert.Equal("71", Text("Content/UnitDetail/Label Attack"));
		Assert.Equal("Protect btn_orange unit_protect", Protection());

		Tap(Find(Protect));
		RunUntil(() => Paths().Contains("member/unit/protect"), "the protection is sent");
		Host.Frames(3);
		Assert.Equal("member_unit_id=503", Server.Requests.Last().ToString().Split(' ').Last());
		Assert.Equal("Protected btn_pink unit_protected", Protection());
		Assert.NotNull(Cell("503").transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.StartsWith("Icon OnProtected")));

		Tap(Find(Protect));
		RunUntil(() => Paths().Contains("member/unit/unprotect"), "the protection is lifted");
		Host.Frames(3);
		Assert.Equal("Protect btn_orange unit_protect", Protection());
		Assert.Null(Cell("503").transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.StartsWith("Icon OnProtected")));

		Tap(Find("Content/UnitDetail/BtnClose"));
		RunUntil(() => Find("Content/UnitDetail").transform.localPosition.x == 900f, "the detail closes");

		// the next units' details show their own values and protection
		foreach (string[] unit in new[] { new[] { "502", "Suzu", "5", "Tide Slash", "Protect btn_orange unit_protect" }, new[] { "504", "Rin", "8", "Gale Cut", "Protect btn_orange unit_protect" }, new[] { "505", "Suzu", "2", "Tide Slash", "Protected btn_pink unit_protected" } })
		{
			Tap(Cell(unit[0]).gameObject);
			RunUntil(() => Find("Content/UnitDetail").transform.localPosition.x == 0f, "the detail shows again");
			Assert.Equal(unit.Skip(1), new[] { "unit_name", "unit_level", "skill_name" }.Select(f => Text("Content/UnitDetail/Label " + f)).Append(Protection()));
			Tap(Find("Content/UnitDetail/BtnClose"));
			Host.Frames(30);
		}

		// the top page's party icon opens the detail of its unit
		Tap(Find("CommonUI/BottomUI/BtnHome"));
		RunUntil(() => Find("Content/PartyIcons") != null, "the top page shows");
		Host.Frames(3);
		Tap(Find("Content/PartyIcons/Unit1"));
		RunUntil(() => Find("Content/UnitDetail") != null && Text("Content/UnitDetail/Label unit_name") == "Momona", "the party unit's detail shows");

		// the party select shows each party's units over the top page and leads to the party page
		Tap(Find("Content/PartyIcons/BtnPartySelect"));
		RunUntil(() => Find("PartySelect/Party1/Unit1/Level/Number") != null, "the parties show");
		Host.Frames(3);
		Assert.True(Find("PartySelect/Party1/Unit1/Frame").GetComponent<UITexture>().enabled);
		Assert.False(Find("PartySelect/Party1/Unit2/Frame").GetComponent<UITexture>().enabled);
		Assert.True(Find("PartySelect/Party2/Unit1/Frame").GetComponent<UITexture>().enabled);
		Tap(Find("PartySelect/BtnEdit"));
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_party", "the party page loads");
	}

	[Fact]
	public void SellTakesTheChosenUnitsAsksForRareOnesAndPaysTheirPrice()
	{
		OpenFromDeck("BtnSell", "sc_sell");

		// the party's unit and the protected one cannot be chosen
		foreach (string id in new[] { "502", "501", "505", "503" }) { Tap(Cell(id).gameObject); Host.Frame(); }
		Assert.Equal("2596", Text("Content/Label Total Price"));
		Assert.Equal("2/10", Text("Content/Label Selling Count"));

		// a rare unit is among them: a warning first, then the price
		Tap(Find("Content/BtnSell"));
		RunUntil(() => Box() != null, "the warning shows");
		Assert.Equal("Sell units", Box().labelTitle.text);
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Box() != null && Box().labelTitle.text == "Sale price", "the price is asked for");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Paths().Contains("member/unit/sell"), "the sale is sent");
		Host.Frames(5);

		Assert.Equal("member_unit_id=502,503", Server.Requests.Last(r => r.Path == "member/unit/sell").ToString().Split(' ').Last());
		Assert.Equal(32596, CommData.MemberMe.item.money);
		Assert.Equal(new[] { "501", "504", "505", "506", "507" }, CommData.UnitList.unitItems.Keys.OrderBy(k => k));
		Assert.Equal(new[] { "507", "506", "505", "504", "501" }, Shown());
		Assert.Equal("0", Text("Content/Label Total Price"));
	}

	static GameObject Slot(int index)
	{
		return Object.FindObjectOfType<MQPartyEditor>().partySliderHandler.currentSlide.transform.Find("Unit" + index).gameObject;
	}

	[Fact]
	public void PartyEditPutsUnitsInSlotsRenamesSwipesAndSavesWithRetry()
	{
		// the leader's skill name is wider than its label: the cost bar gives up the overflow
		Server.Answer("leader_skill/all_leader_skill_label_info", ServerData("leader_skill/all_leader_skill_label_info").Replace("Flame Oath", new string('L', 40)));
		OpenFromDeck("BtnParty", "sc_party");
		Host.Frames(30);
		UISprite costBar = Object.FindObjectOfType<MQPartyEditor>().partySliderHandler.currentSlide.GetComponent<MQPartySlideHandler>().costBackground;
		Assert.Equal("PARTY - 1", Text("Content/MainPanel/Label Slot"));
		Assert.Equal("Party 1", Text("Content/MainPanel/Label Name"));

		// a unit already in the party is refused; another goes into the chosen slot
		Tap(Slot(2));
		Tap(Cell("501").gameObject);
		RunUntil(() => Box() != null, "the party's unit is refused");
		Tap(Cell("503").gameObject);
		Host.Frames(5);
		Assert.Equal("COST: 8", Slot(2).transform.Find("Cost").GetComponent<UILabel>().text);
		Assert.Equal("13/50", Object.FindObjectOfType<MQPartyEditor>().partySliderHandler.currentSlide.transform.Find("Label Cost").GetComponent<UILabel>().text);
		Assert.Equal(40, costBar.width);

		// the cursor went on to the third slot; the second slot's unit is taken out with the list's remove icon, the leader cannot be
		Tap(Cell("502").gameObject);
		Host.Frames(5);
		GameObject remove = UnitListManager.Instance.unitListController.view.rootUnitList.Find("-1").gameObject;
		Tap(Slot(1));
		Assert.False(remove.GetComponent<Collider>().enabled);
		Tap(Slot(2));
		Tap(remove);
		Host.Frames(10);
		Assert.True(Slot(2).transform.Find("Blank").gameObject.activeSelf);
		Assert.Equal("COST: 3", Slot(3).transform.Find("Cost").GetComponent<UILabel>().text);
		Assert.Equal(40, costBar.width);

		Tap(Find("Content/MainPanel/BtnPartyName"));
		Find("Content/MainPanel/NameInput").GetComponent<UIInput>().value = "Vanguard";
		Tap(Find("Content/MainPanel/BtnPartyName"));

		Tap(Find("Content/MainPanel/BtnNext"));
		Host.Frames(30);
		Assert.Equal("PARTY - 2", Text("Content/MainPanel/Label Slot"));

		// leaving saves every party; a failure offers a retry
		Server.Answer("member/party/bundle_update", "{\"error\":1}");
		Tap(Find("Content/BtnBack"));
		RunUntil(() => Box() != null, "the failure offers a retry");
		// the list's remove icon gone, the first unit is back in the first cell
		Assert.Contains(UnitListManager.Instance.unitListController.view.unitCellList, c => c.gameObject.activeSelf && c.transform.localPosition == Vector3.zero);
		Server.Answer("member/party/bundle_update", "{\"error\":0,\"data\":{\"items\":[]}}");
		Tap(Box().confirmButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.LastOrDefault() == "sc_deck", "the deck page loads after the save");
		string data = Server.Requests.Last(r => r.Path == "member/party/bundle_update").Form["data"];
		Newtonsoft.Json.Linq.JToken first = Newtonsoft.Json.Linq.JObject.Parse(data)["parties"].Single(p => (int)p["party_slot"] == 1);
		Assert.Equal("Vanguard", (string)first["party_name"]);
		Assert.Equal(new[] { 501, 0, 502, 0, 0 }, Enumerable.Range(1, 5).Select(n => (int)first["member_unit_" + n + "_id"]));
		Assert.Equal(10, Newtonsoft.Json.Linq.JObject.Parse(data)["parties"].Count());
		Assert.Equal(2, Server.Requests.Count(r => r.Path == "member/party/bundle_update"));
	}

	[Fact]
	public void PowerUpCombinesTheMaterialsIntoTheBaseAndShowsTheResult()
	{
		OpenFromDeck("BtnPowerUp", "sc_powerup");
		CloseTip("sc_tipof_upgrade", "sc_powerup");

		// a base, the skill filter leaves the units of its skill; a material of its own unit moves both gauges and shows the
		// new skill level and the skill experience still needed; the all button brings the rest back
		Tap(Cell("501").gameObject);
		Host.Frame();
		Tap(Find("Content/BtnSkillFilter"));
		Host.Frame();
		Assert.Equal(new[] { "507", "501" }, Shown());
		Tap(Cell("507").gameObject);
		RunUntil(() => Gauge("Exp Slider") == 0.4f && Gauge("Skill Exp Slider") == 0.5f, "both gauges show the new experience");
		Assert.Equal("2/10 150", Text("Content/DetailPanel/Label Skill Level") + " " + Text("Content/DetailPanel/Label Short Skill Exp"));
		Tap(Find("Content/BtnFilterAll"));
		Host.Frame();
		Assert.Equal(7, Shown().Length);
		Tap(Find("Content/DetailPanel/BtnCancel"));
		Host.Frame();

		// the base, then its materials; the protected unit is refused
		foreach (string id in new[] { "503", "502", "505", "506", "507" }) { Tap(Cell(id).gameObject); Host.Frame(); }
		// a material gives the experience of its level and rarity: the level-5 one 884, not its base 500
		Assert.Equal("5/30", Text("Content/DetailPanel/Label Level"));
		Assert.Equal("526", Text("Content/DetailPanel/Label Short Exp"));

		Tap(Find("Content/DetailPanel/BtnSynthesize"));
		RunUntil(() => Find("Content/Result/Touch") != null, "the animation ends and the result shows");
		Assert.Equal("member_unit_id=503&sozai_member_unit_id=502,506,507", Server.Requests.Last(r => r.Path == "member/unit/combine").ToString().Split(' ').Last());
		Assert.Equal("5", Text("Content/Result/Label Level"));
		Assert.Equal(29500, CommData.MemberMe.item.money);
		Assert.Equal(new[] { "501", "503", "504", "505" }, CommData.UnitList.unitItems.Keys.OrderBy(k => k));
		Assert.Equal(5, CommData.UnitList.unitItems["503"].unit_level);
		Assert.Equal(5, CommData.CachedUnits["12"].unit_level);

		Assert.Null(Find("Content/MarqueeSelectBase"));
		Tap(Find("Content/Result/Touch/TapArea"));
		Host.Frames(2);
		Assert.Null(Find("Content/Result/Touch"));
		Assert.Equal(new[] { "505", "504", "503", "501" }, Shown());
	}

	/// <summary>The new value that the power-up's experience gauge shows.</summary>
	static float Gauge(string name) { return Find("Content/DetailPanel/" + name + "/Slider New").GetComponent<UISlider>().value; }

	const string Evolved = "{\"unit_id\":\"14\",\"unit_name\":\"Suzu Bloom\",\"skin_code\":\"14\",\"rarity\":3,\"element_type\":2,\"max_unit_level\":40,\"hp\":150,\"max_hp\":150,\"attack\":60,\"defense\":40,\"speed\":45,\"evolution_tree\":{\"max_rarity\":\"5\"}}";

	[Fact]
	public void EvolutionShowsTheEvolvedFormAndMaterialsThenReplacesTheUnit()
	{
		OpenFromDeck("BtnEvolution", "sc_evolution");
		CloseTip("sc_tipof_evolution", "sc_evolution");
		Server.Answer("unit/show", "{\"error\":0,\"data\":{\"items\":[" + Evolved + "]}}");

		// a unit below its maximum level may not evolve yet
		Tap(Cell("505").gameObject);
		RunUntil(() => Find("Content/Evolution Detail Panel/Unit Detail/After/Label unit_name") != null, "the detail shows");
		RunUntil(() => Text("Content/Evolution Detail Panel/Unit Detail/After/Label unit_name") == "Suzu Bloom", "the evolved form shows");
		Assert.Equal("22000", Text("Content/Evolution Detail Panel/Label New Money"));
		// the evolved form's picture and the required unit's
		RunUntil(() => Picture("Unit Detail/After/Unit_Icon_Bg_Elem") == "14_icon" && Picture("Required Units/0") == "13_icon", "the pictures show");
		Assert.False(Find("Content/Evolution Detail Panel/BtnEvolve").GetComponent<Collider>().enabled);
		Tap(Find("Content/Evolution Detail Panel/BtnCancel"));
		Host.Frames(10);

		// at its maximum level, with the material owned, it evolves
		Tap(Cell("502").gameObject);
		RunUntil(() => Find("Content/Evolution Detail Panel/BtnEvolve").GetComponent<Collider>().enabled, "the evolution may be asked for");
		Assert.Equal("Owned: 2", Text("Content/Evolution Detail Panel/Required Units/0/Required Number/Label Number"));
		Server.Answer("member/unit/list", "{\"error\":0,\"data\":{\"items\":[{\"member_unit_id\":\"502\",\"unit_id\":\"14\",\"skin_code\":\"14\",\"rarity\":3,\"unit_level\":1,\"unit_exp\":0,\"skill_exp\":0,\"element_type\":2,\"unit_growth_type\":1,\"cost\":6}]}}");
		Tap(Find("Content/Evolution Detail Panel/BtnEvolve"));
		RunUntil(() => Paths().Contains("member/unit/evolution"), "the evolution is sent");
		RunUntil(() => Find("Content/Evolution Model MQ") != null, "the animation's model is loaded");
		// the animation plays to its end: the panel slides away
		RunUntil(() => Find("Content/3.Anim Panel").transform.localPosition.x == 900f, "the animation ends");

		Assert.Equal("member_unit_id=502", Server.Requests.Last(r => r.Path == "member/unit/evolution").ToString().Split(' ').Last());
		Assert.Equal("14", CommData.UnitList.unitItems["502"].unit_id);
		Assert.Equal(22000, CommData.MemberMe.item.money);
		Assert.Single(CommData.UnitList.unitItems.Values, u => u.unit_id == "13");
		Assert.Equal("3", Text("Content/Evolution Detail Panel/Unit Detail/After/Label rarity"));
		// the result shows the evolved unit until the player taps, then the list again
		Assert.True(Find("Content/Result/Touch").activeSelf);
		Assert.Equal("1 3", Text("Content/Result/Label unit_level") + " " + Text("Content/Result/Label rarity"));
		Assert.Null(Find("Content/MarqueeSelectBase"));
		Tap(Find("Content/Result/Touch/TapArea"));
		RunUntil(() => Find("Content/MarqueeSelectBase") != null, "the unit list page is back");
	}

	/// <summary>The picture that a unit icon of the evolution's detail shows.</summary>
	static string Picture(string icon) { return Find("Content/Evolution Detail Panel/" + icon + "/Icon").GetComponent<SpriteRenderer>().sprite?.name; }

	static DataUnitList.DataUnitItem Unit(string memberUnitId, string unitId, int level = 1, int maxLevel = 30)
	{
		return new DataUnitList.DataUnitItem { member_unit_id = memberUnitId, unit_id = unitId, unit_level = level, max_unit_level = maxLevel, base_combine_unit_exp = 100, on_protect = "0" };
	}

	[Fact]
	public void EquipmentWornByAnotherUnitIsMovedToTheTappedOne()
	{
		// the fire sword is worn by unit 507
		Server.Answer("member/equipment/all", ServerData("member/equipment/all").Replace("\"member_unit_id\":\"0\",\"equipment_type\":1}", "\"member_unit_id\":\"507\",\"equipment_type\":1}"));
		OpenFromDeck("BtnEquipment", "sc_equipment");

		Tap(Cell("501").gameObject);
		RunUntil(() => Find("Content/UnitInfo/Weapon/BtnEquip").activeInHierarchy, "the unit's slots show");
		Tap(Find("Content/UnitInfo/Weapon/BtnEquip"));
		RunUntil(() => Find("Content/EqptList/Grid").transform.childCount == 2, "the weapons are listed");
		EqptController sword = Find("Content/EqptList/Grid").GetComponentsInChildren<EqptController>()[0];
		Assert.False(sword.btnEquip.activeSelf);
		Tap(sword.btnEquipUnit);
		RunUntil(() => Paths().Count(p => p == "member/unit/equip") == 2, "the sword is taken off and put on");
		Host.Frames(5);
		Assert.Equal(new[] { "507;0", "501;701" }, Server.Requests.Where(r => r.Path == "member/unit/equip").Select(r => r.Form["member_unit_id"] + ";" + r.Form["member_weapon_id"]));
		Assert.Equal("501", CommData.memberEqptAll.getEqpt("701").member_unit_id);
		Assert.Equal("Flame Sword", Text("Content/UnitInfo/Weapon/Attribute/Label Name"));
		// the unit already wears it: nothing is sent
		Tap(sword.btnEquipUnit);
		Host.Frames(5);
		Assert.Equal(2, Paths().Count(p => p == "member/unit/equip"));
	}

	[Fact]
	public void SortFilterAndPriceRules()
	{
		// the filter's element names become the element's number; "None" shows all
		Assert.Equal("ALL", DialogFilterAndSortHandler.FilterNameToConditionName("None"));
		Assert.Equal("2", DialogFilterAndSortHandler.FilterNameToConditionName("Water"));
		Assert.Equal("6", DialogFilterAndSortHandler.FilterNameToConditionName("Dark"));

		// a unit sells for its base price, more the higher its level and rarity
		Assert.Equal(300, VELNELIX.FORMULA.calc_unit_selling_price(1, 2, 300));
		Assert.Equal(524, VELNELIX.FORMULA.calc_unit_selling_price(5, 2, 300));
		Assert.Equal(620, VELNELIX.FORMULA.calc_unit_selling_price(5, 5, 300));
	}

	[Fact]
	public void CombineAndEvolutionRequirements()
	{
		CommData.UnitList = new DataUnitList { unitItems = new System.Collections.Generic.Dictionary<string, DataUnitList.DataUnitItem>() };
		DataUnitList.DataUnitItem baseUnit = Unit("1", "10");
		CommData.CachedUnits["10"] = baseUnit;
		Assert.True(PowerUpUnitIconStatusHandler.CheckCanBeBaseUnit(baseUnit));
		Assert.False(PowerUpUnitIconStatusHandler.CheckCanBeBaseUnit(Unit("2", "99")));
		Assert.False(PowerUpUnitIconStatusHandler.CheckCanBeBaseUnit(Unit("3", "10", 30, 30)));

		Assert.True(PowerUpUnitIconStatusHandler.CheckCanBeMaterial(baseUnit, Unit("4", "11")));
		Assert.False(PowerUpUnitIconStatusHandler.CheckCanBeMaterial(baseUnit, baseUnit));
		DataUnitList.DataUnitItem equipped = Unit("5", "11");
		equipped.member_weapon_id = "77";
		Assert.False(PowerUpUnitIconStatusHandler.CheckCanBeMaterial(baseUnit, equipped));
		DataUnitList.DataUnitItem inParty = Unit("6", "11");
		inParty.inParty = true;
		Assert.False(PowerUpUnitIconStatusHandler.CheckCanBeMaterial(baseUnit, inParty));
		DataUnitList.DataUnitItem noExp = Unit("7", "11");
		noExp.base_combine_unit_exp = 0;
		Assert.False(PowerUpUnitIconStatusHandler.CheckCanBeMaterial(baseUnit, noExp));
		// a base at its maximum level takes only what raises its skill: the same unit
		DataUnitList.DataUnitItem maxed = Unit("8", "10", 30, 30);
		Assert.False(PowerUpUnitIconStatusHandler.CheckCanBeMaterial(maxed, Unit("9", "11")));
		Assert.True(PowerUpUnitIconStatusHandler.CheckCanBeMaterial(maxed, Unit("10", "10")));

		DataUnitList.DataUnitItem evolving = Unit("11", "11");
		Assert.False(EvolutionController.CheckEvolutionAble(evolving));
		evolving.evolution = new DataUnitBase.Evolution { evolution_to = "0" };
		Assert.False(EvolutionController.CheckEvolutionAble(evolving));
		evolving.evolution.evolution_to = "14";
		Assert.True(EvolutionController.CheckEvolutionAble(evolving));
		evolving.is_material = "1";
		Assert.False(EvolutionController.CheckEvolutionAble(evolving));
		Assert.Equal(8000, VELNELIX.FORMULA.calc_money_for_evolution(2));
	}

	[Fact]
	public void PartyTakesEachUnitOnceAndCountsItsCost()
	{
		CommData.UnitList = new DataUnitList { unitItems = new System.Collections.Generic.Dictionary<string, DataUnitList.DataUnitItem>() };
		foreach (string id in new[] { "501", "502" })
		{
			DataUnitList.DataUnitItem unit = Unit(id, "1" + id);
			unit.cost = id == "501" ? 5 : 3;
			CommData.UnitList.unitItems.Add(id, unit);
		}
		PlayerPrefs.SetString(LocalStorage<DataMemberPartyList>.StorageKey, "{\"parties\":{\"1\":{\"party_slot\":\"1\",\"party_name\":\"A\",\"member_unit_1_id\":\"501\",\"member_unit_2_id\":\"0\",\"member_unit_3_id\":\"0\",\"member_unit_4_id\":\"0\",\"member_unit_5_id\":\"0\"}}}");
		Party party = Party.Create(1);
		Assert.Equal(5, party.totalCost);
		Assert.False(party.SetUnit(2, MemberUnit.Find(501)));
		Assert.True(party.SetUnit(2, MemberUnit.Find(502)));
		Assert.Equal(8, party.totalCost);
		party.RemoveUnit(0);
		Assert.False(party.HasUnit("501"));
		Assert.Equal(3, party.totalCost);
		Assert.Null(MemberUnit.Find(999));
	}
}
