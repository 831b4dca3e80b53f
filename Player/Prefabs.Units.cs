using UnityEngine;

/// <summary>
/// The unit pages' prefabs. The unit icon (every unit list, the top page's party, presents, rankings and results
/// load it) with the marks and numbers that UnitIconExtra and UnitDisplaySortDataHandler put on it; the art is
/// blank placeholders, one per element, and a digit sprite named by its digit.
/// </summary>
public static partial class Prefabs
{
	static void RegisterUnits()
	{
		UnitIcon(Prefab("Prefab/UnitIcon/Unit Icon"));

		foreach (string mark in new[] { "Icon OnProtected", "Icon Equiped", "Icon Party", "Skill Exp Up" }) Prefab("Prefab/UnitIcon/" + mark).AddComponent<SpriteRenderer>();
		GameObject selected = Prefab("Prefab/UnitIcon/Selected Number");
		Digits(selected);
		selected.AddComponent<UnitSelectedNumberHandler>().backgroundSprite = Child(selected, "Background").AddComponent<SpriteRenderer>();
		foreach (string number in new[] { "Level", "Max Level", "Rarity", "MaxRarity", "Attribute" }) Digits(Child(Prefab("Prefab/UnitIcon/" + number), "Number"));

		for (int element = 1; element <= 6; element++)
		{
			Host.AddResource("img/unit/frame_background_icon_" + element, Blank("frame_background_icon_" + element));
			Host.AddResource("img/unit/frame_icon_" + element, Blank("frame_icon_" + element));
		}
		Host.AddResource("img/common/icon_loading", Blank("icon_loading"));
		EvolutionDetailPanel();
		Prefab("Prefab/Evolution/Evolution Model MQ");
	}

	/// <summary>A unit icon: the unit's picture over its element's frame and mark.</summary>
	static UnitIconHandler UnitIcon(GameObject icon) { return UnitIcon<UnitIconHandler>(icon); }

	/// <summary>A unit icon whose handler is the given kind of UnitIconHandler.</summary>
	static T UnitIcon<T>(GameObject icon) where T : UnitIconHandler
	{
		foreach (string part in new[] { "Icon", "Sprite Background", "Sprite Element Type" }) Child(icon, part).AddComponent<SpriteRenderer>();
		return icon.AddComponent<T>();
	}

	/// <summary>A number made of digit sprites, each sprite named by its digit.</summary>
	static void Digits(GameObject number)
	{
		ImageNumberGenerator digits = number.AddComponent<ImageNumberGenerator>();
		for (int i = 0; i < 10; i++) digits.numberSprites[i] = Blank(i.ToString());
	}

	/// <summary>A blank placeholder sprite.</summary>
	static Sprite Blank(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	/// <summary>A party's slide on the party page (a prefab the page holds): its five slots, the cost, the leader skill.</summary>
	public static GameObject PartySlide()
	{
		GameObject slide = Host.CreatePrefab("Party Slide");
		for (int i = 1; i <= 5; i++)
		{
			GameObject slot = Child(slide, "Unit" + i);
			slot.AddComponent<UISprite>();
			slot.AddComponent<BoxCollider>();
			slot.AddComponent<UIButton>();
			PartyIconHandler icon = slot.AddComponent<PartyIconHandler>();
			icon.blank = Child(slot, "Blank").AddComponent<UILabel>();
			icon.cost = Child(slot, "Cost").AddComponent<UILabel>();
			icon.elementType = Child(slot, "Element").AddComponent<UITexture>();
			icon.icon = Child(slot, "Icon").AddComponent<UITexture>();
			icon.level = Child(slot, "Level").AddComponent<UILabel>();
			icon.selectedMark = Child(slot, "Selected").AddComponent<UISprite>();
		}
		MQPartySlideHandler handler = slide.AddComponent<MQPartySlideHandler>();
		handler.mainPartyMark = Child(slide, "Main Party").AddComponent<UILabel>();
		handler.costLabel = Child(slide, "Label Cost").AddComponent<UILabel>();
		handler.costBackground = Child(slide, "Cost Background").AddComponent<UISprite>();
		handler.leaderSkillName = Child(slide, "Label Leader Skill").AddComponent<UILabel>();
		handler.leaderSkillDescription = Child(slide, "Label Leader Skill Description").AddComponent<UILabel>();
		handler.skillMarquee = handler.leaderSkillDescription.gameObject.AddComponent<PartySkillMarquee>();
		handler.skillMarquee.label = handler.leaderSkillDescription;
		return slide;
	}

	/// <summary>The icon at the head of the unit list on the party page that takes the chosen slot's unit out.</summary>
	public static GameObject PartyRemoveIcon()
	{
		GameObject icon = Host.CreatePrefab("Party Remove Icon");
		icon.AddComponent<UISprite>();
		icon.AddComponent<BoxCollider>();
		icon.AddComponent<UIButton>();
		return icon;
	}

	/// <summary>The evolution page's detail, loaded when a unit is chosen: the unit and its evolved form with its picture,
	/// the required materials with their pictures (fetched if not yet cached) and the count owned, the money left after,
	/// the evolve and cancel buttons.</summary>
	static void EvolutionDetailPanel()
	{
		GameObject panel = Prefab("Prefab/Evolution/Evolution Detail Panel");
		GameObject detail = Child(panel, "Unit Detail");
		UnitIcon<UnitIconMsgListener>(Child(Child(detail, "After"), "Unit_Icon_Bg_Elem")).messageName = "Evolution.UpdateBreakUnitDetail";
		foreach (string field in new[] { "unit_name", "unit_level", "max_unit_level" }) DataLabel(Child(detail, "Before"), field, "Evolution.UnitSelected");
		foreach (string field in new[] { "unit_name", "rarity", "max_unit_level" }) DataLabel(detail.transform.Find("After").gameObject, field, "Evolution.UpdateBreakUnitDetail");
		GameObject required = Child(panel, "Required Units");
		for (int i = 0; i < 5; i++)
		{
			GameObject unit = Child(required, i.ToString());
			UnitIcon<SingleMaterialUpdater>(unit).gameObject.AddComponent<ShowUnit>();
			Child(Child(unit, "Required Number"), "Label Number").AddComponent<UILabel>();
		}
		required.AddComponent<EvolutionRequiredUnitHandler>();
		GameObject money = Child(panel, "Label New Money");
		money.AddComponent<UILabel>();
		money.AddComponent<UILabelHandler>().messageName = "Evolution.UpdateNewMoney";
		Scenes.MakeMessageButton("BtnEvolve", "Evolution.Break", panel).AddComponent<BtnEnableHandler>().messageName = "Evolution.UpdateBtnBreakStatus";
		Scenes.MakeMessageButton("BtnCancel", "Evolution.Cancel", panel);
	}

	static void DataLabel(GameObject parent, string field, string message)
	{
		UnitDataItemLabel label = Child(parent, "Label " + field).AddComponent<UnitDataItemLabel>();
		label.messageName = message;
		label.usingFieldName = field;
	}
}
