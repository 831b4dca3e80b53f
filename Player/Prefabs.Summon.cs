using UnityEngine;

/// <summary>The summon's prefabs: the effect a player taps to open, and the summoned units shown one by one; the
/// summon screen's banners and line-up units, and the pictures its bundles hold (blank placeholders).</summary>
public static partial class Prefabs
{
	static readonly int[] LotteryBoxes = { 1, 2, 201, 202 };
	static readonly string[] SummonUnits = { "21", "22", "23" };

	static void RegisterSummon()
	{
		GameObject control = Prefab("Prefab/Summon/GachaEffectPrefab");
		GachaEffectControl gacha = control.AddComponent<GachaEffectControl>();
		gacha.GachaEffect = GachaEffect("GachaEffect");
		gacha.GachaEffect_money = GachaEffect("GachaEffect_money");
		gacha.GachaEffectTenTime = GachaEffect("GachaEffectTenTime");
		gacha.GachaEffectTenTime_money = GachaEffect("GachaEffectTenTime_money");
		gacha.GachaEffectElevenTime = GachaEffect("GachaEffectElevenTime");
		gacha.GachaEffectElevenTime_money = GachaEffect("GachaEffectElevenTime_money");
		GameObject detail = Child(control, "UnitDetail");
		detail.SetActive(false);
		gacha.unitDetill = detail.AddComponent<SummonDataDetail>();
		gacha.unitDetill.unitTexture = Child(detail, "Unit").AddComponent<UITexture>();
		GameObject tap = Child(detail, "TapArea");
		tap.AddComponent<BoxCollider>();
		tap.AddComponent<TapScreenSender>().mode = TapScreenSender.Mode.Summon;
		UnitDataItemLabel unitName = Child(detail, "Label Name").AddComponent<UnitDataItemLabel>();
		unitName.gameObject.AddComponent<UILabel>();
		unitName.messageName = "UnitList.Summon";
		unitName.usingFieldName = "unit_name";

		foreach (string lang in new[] { "en_US", "ja_JP" })
		{
			foreach (int box in LotteryBoxes)
			{
				BundlePicture("banner", "summon_banner_" + lang, "summon_banner_" + box + "_" + lang);
				BundlePicture("adbanner", "ad_banner_" + lang, "ad_banner_" + box + "_" + lang);
			}
		}
		// their icon and large picture are among the stand-in's units' (Prefabs.Social)
		foreach (string unit in SummonUnits) BundlePicture("units", unit, unit + "_middle");
	}

	/// <summary>A blank picture in the bundle of that list (bundle lists: stubs/GameServer/data/bundles).</summary>
	static void BundlePicture(string list, string bundle, string name)
	{
		Host.AddBundleAsset(string.Format(Constants.AssetBundle.BundlePaths[list], bundle), name, new Texture2D(2, 2) { name = name });
	}

	/// <summary>A lottery's banner in the carousel, with its line-up button.</summary>
	public static GameObject LotteryBanner()
	{
		GameObject banner = Host.CreatePrefab("Banner");
		Summon.BannerList list = banner.AddComponent<Summon.BannerList>();
		list.banner = banner.AddComponent<UITexture>();
		list.lineUpButton = Scenes.MakeButton("BtnLineUp", banner);
		return banner;
	}

	/// <summary>A unit of the line-up: its picture.</summary>
	public static GameObject LineUpUnit()
	{
		GameObject unit = Host.CreatePrefab("Unit");
		Child(unit, "Image").AddComponent<UITexture>();
		return unit;
	}

	/// <summary>An effect: touched, it plays its tween, then shows the summoned units.</summary>
	static GameObject GachaEffect(string name)
	{
		GameObject effect = Host.CreatePrefab(name);
		effect.AddComponent<UISprite>();
		effect.AddComponent<BoxCollider>();
		effect.AddComponent<UIButton>();
		effect.AddComponent<ButtonMessageHandler>().messageName = "Summon.PlayGacha_Effect";
		TweenScale tween = effect.AddComponent<TweenScale>();
		tween.enabled = false;
		tween.from = Vector3.one;
		tween.to = Vector3.one * 2f;
		tween.duration = 1f;
		TweenMessageHandler player = effect.AddComponent<TweenMessageHandler>();
		player.messageName = "Summon.PlayGacha_Effect";
		player.tweener = tween;
		player.sendDisplayNextContentMessage = true;
		return effect;
	}

	/// <summary>A piece of the step sheet: its reward's star, and the animation that takes an opened piece away.</summary>
	public static GameObject PuzzlePiece()
	{
		GameObject piece = Host.CreatePrefab("Piece");
		piece.AddComponent<UISprite>();
		piece.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "puzzle_disappear");
		piece.AddComponent<LotteryPuzzle>();
		return piece;
	}
}
