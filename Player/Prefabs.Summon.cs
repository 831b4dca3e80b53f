using UnityEngine;

/// <summary>The summon's prefabs: the effect a player taps to open, and the summoned units shown one by one.</summary>
public static partial class Prefabs
{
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
}
