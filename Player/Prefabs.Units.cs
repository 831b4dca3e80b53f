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
		GameObject icon = Prefab("Prefab/UnitIcon/Unit Icon");
		foreach (string part in new[] { "Icon", "Sprite Background", "Sprite Element Type" }) Child(icon, part).AddComponent<SpriteRenderer>();
		icon.AddComponent<UnitIconHandler>();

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
}
