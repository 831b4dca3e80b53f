using Pelsaza.Battle;
using UnityEngine;

/// <summary>The battle's prefabs: the enemy patterns (a layout of slots for each row of sizes), the enemy of each size,
/// and the effects (hits, heals, element damage to one enemy or all) as blank placeholders.</summary>
public static partial class Prefabs
{
	static void RegisterBattle()
	{
		for (int count = 1; count <= Scenes.EnemySlots; count++)
		{
			GameObject layout = Prefab("Enemy Patterns/" + new string('1', count));
			for (int i = 1; i <= count; i++)
			{
				GameObject slot = Child(layout, i.ToString());
				slot.transform.localPosition = new Vector3((i - (count + 1) / 2f) * 120f, 0f, 0f);
				GameObject drop = Child(slot, "Drop Item");
				DropItemView dropView = drop.AddComponent<DropItemView>();
				dropView.crystalRenderer = drop.AddComponent<SpriteRenderer>();
				dropView.crystals = new Sprite[5];
				for (int rarity = 0; rarity < 5; rarity++) dropView.crystals[rarity] = new Sprite { name = "crystal_" + (rarity + 1) };
				drop.SetActive(false);
				GameObject health = Child(slot, "Health Point");
				health.AddComponent<UISlider>();
				Child(health, "Foreground").AddComponent<UISprite>();
				health.AddComponent<SliderHandler>();
				health.SetActive(false);
			}
		}

		foreach (string effect in new[] { "ES_A", "MS_HH", "MS_CL", "ES_DF", "ES_DA", "ES_DW", "ES_DE", "ES_DD", "EP_DF", "EP_DA", "EP_DW", "EP_DE", "EP_DD" })
		{
			Prefab("Effects/" + effect).AddComponent<SpriteRenderer>();
		}

		GameObject enemy = Prefab("Enemy Patterns/Enemy Sizes/1");
		EnemyUnitView view = enemy.AddComponent<EnemyUnitView>();
		GameObject card = view.unitCard = Child(enemy, "Unit Card");
		GameObject sprite = Child(card, "Sprite");
		view.unitSprite = sprite.AddComponent<SpriteRenderer>();
		view.unitSpriteLoader = sprite.AddComponent<BattleSpriteBundleLoader>();
		view.unitSpriteLoader.bundlePath = "units";
		GameObject element = Child(card, "Element");
		element.AddComponent<SpriteRenderer>();
		view.elementView = element.AddComponent<ElementView>();
		StatusfView status = view.statusView = Child(card, "Status").AddComponent<StatusfView>();
		status.statusIcons = new Sprite[0];
		status.buffCarousel = Carousel(status.gameObject, "Buff");
		status.deBuffCarousel = Carousel(status.gameObject, "Debuff");
		GameObject focus = Child(enemy, "Focus");
		focus.AddComponent<BoxCollider>();
		view.setFocusTargetEvent = UIEventListener.Get(focus);
		view.forcusTargetIcon = Child(focus, "Icon");
		view.forcusTargetIcon.AddComponent<SpriteRenderer>();
		view.forcusTargetIcon.SetActive(false);
		view.actionView = Child(enemy, "Action").AddComponent<ActionView>();
	}

	/// <summary>A reward of the battle's result: the crystal that shows first, then the unit's icon with its level.</summary>
	public static GameObject BattleRewardItem()
	{
		GameObject item = Host.CreatePrefab("Reward Item");
		BattleRewardItem reward = item.AddComponent<BattleRewardItem>();
		reward.sp_Crystal = Child(item, "sp_crystal").AddComponent<UISprite>();
		GameObject icon = (GameObject)Object.Instantiate(Resources.Load("Prefab/UnitIcon/Unit Icon"));
		icon.name = "Unit Icon";
		icon.transform.parent = item.transform;
		reward.iconHandler = icon.GetComponent<UnitIconHandler>();
		reward.unitIcons = new System.Collections.Generic.List<GameObject> { icon };
		icon.AddComponent<UISprite>();
		reward.effect = icon.AddComponent<VELNELIXSpriteWithEffect>();
		reward.animationReward = icon.AddComponent<AnimGroupHandler>();
		reward.levelObj = Child(item, "Level");
		reward.levelText = Child(reward.levelObj, "Text");
		reward.levelText.AddComponent<SpriteRenderer>();
		reward.levelNum = Child(reward.levelObj, "Number");
		Digits(reward.levelNum);
		reward.levelGenerator = reward.levelNum.GetComponent<ImageNumberGenerator>();
		return item;
	}

	static SpriteCarousel Carousel(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<SpriteRenderer>();
		return go.AddComponent<SpriteCarousel>();
	}
}
