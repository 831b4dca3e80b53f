using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The widgets that show a new value when the game sends a message through MessageManager.</summary>
public class WidgetTests : GameTest
{
	/// <summary>A script as a scene loads it: its inspector fields are set before it wakes.</summary>
	internal static T Loaded<T>(GameObject go, Action<T> fields) where T : Component
	{
		go.SetActive(false);
		T script = go.AddComponent<T>();
		fields(script);
		go.SetActive(true);
		return script;
	}

	internal static T Loaded<T>(Action<T> fields, GameObject parent = null) where T : Component
	{
		return Loaded(Make(typeof(T).Name, parent), fields);
	}

	/// <summary>Every message of the name that reaches a listener, as another script of the game would hear it.</summary>
	internal static List<Message> Heard(string messageName)
	{
		List<Message> heard = new List<Message>();
		MessageManager.Register(messageName, Make("Listener." + messageName), heard.Add);
		return heard;
	}

	/// <summary>An object with the widget that a script beside it drives.</summary>
	internal static GameObject With<W>(string name) where W : Component
	{
		GameObject go = Make(name);
		go.AddComponent<W>();
		return go;
	}

	static DataUnitList.DataUnitItem Unit(int level, int maxLevel)
	{
		return new DataUnitList.DataUnitItem { unit_id = "u101", skin_code = "s7", unit_name = "Lia", unit_level = level, max_unit_level = maxLevel, element_type = 2 };
	}

	[Fact]
	public void MessagesReachTheirListenersOnlyWhileTheyLive()
	{
		GameObject a = Make("A"), b = Make("B");
		List<string> got = new List<string>();
		MessageManager.Register("Home.Refresh", a, m => got.Add("A"));
		MessageManager.Register("Home.Refresh", b, m => got.Add("B"));
		Loaded<ForwardMessageHandler>(f => { f.messageName = "Home.Forward"; f.listGameObj.Add(b); });
		MessageManager.Register("Home.Forward", b, m => got.Add("B:" + m.MessageValue));

		MessageManager.Instance.SendToListeners(new Message("Home.Refresh"), b);
		MessageManager.Send("Home.Forward", "x");
		Object.DestroyImmediate(a);
		MessageManager.Send("Home.Refresh");
		MessageManager.Remove("Home.Refresh", b);
		MessageManager.Send("Home.Refresh");

		Assert.Equal(new[] { "B", "B:x", "B:x", "B" }, got);
		Assert.Contains(Host.Logs, l => l.StartsWith("Warning: The listener ForwardToObject is null"));
	}

	[Fact]
	public void LabelsShowTheValueTheMessageCarries()
	{
		UILabel name = Loaded<UILabelHandler>(h => h.messageName = "Home.PlayerName").GetComponent<UILabel>();
		MsgOptionObjChangeLabel tab = Loaded<MsgOptionObjChangeLabel>(h => { h.messageName = "Home.Tab"; h.messageValue = "Friend"; h.newText = "Friends"; });
		UILabel unit = Loaded<UnitDataItemLabelFormattedStr>(h => { h.messageName = "UnitList.Selected"; h.usingFieldName = "unit_name_lang"; h.formattedStr = "<{0}>"; }).GetComponent<UILabel>();
		UILabel level = Loaded<UnitDataItemLabelCurMaxFormattedHandler>(With<UILabel>("Level"), h => { h.messageName = "UnitList.Selected"; h.usingFieldName = "unit_level"; h.maxValueFieldName = "max_unit_level"; }).GetComponent<UILabel>();
		UILabel count = Loaded<CurMaxLabelHandler>(With<UILabel>("Count"), h => h.messageName = "UnitList.Count").GetComponent<UILabel>();
		UILabel cost = Loaded<MsgLabelColorSwitcher>(With<UILabel>("Cost"), h => { h.messageName = "Party.CostOver"; h.colorOfTrue = Color.red; }).GetComponent<UILabel>();

		MessageManager.Send("Home.PlayerName", "Rin");
		MessageManager.Send("Home.Tab", "Quest");
		Assert.Equal("", tab.GetComponent<UILabel>().text);
		MessageManager.Send("Home.Tab", "friend");
		MessageManager.Send("UnitList.Selected", (object)Unit(98, 99));
		Assert.Equal("98/99", level.text);
		MessageManager.Send("UnitList.Selected", (object)Unit(99, 99));
		MessageManager.Send("UnitList.Count", (object)new CurMaxLabelHandler.DataCurMaxValue { curValue = 3, maxValue = 5 });
		MessageManager.Send("Party.CostOver", "true");

		Assert.Equal(new[] { "Rin", "Friends", "<Lia>", "[FF0000]MAX[-]/99", "3/5" }, new[] { name.text, tab.GetComponent<UILabel>().text, unit.text, level.text, count.text });
		Assert.Equal(Color.red, cost.color);
	}

	[Fact]
	public void SpritesShowTheNameTheMessageCarries()
	{
		UISprite rank = Loaded<UISpriteHandler>(h => h.messageName = "Home.Rank").GetComponent<UISprite>();
		UISprite element = Loaded<UnitDataItemElement>(h => { h.messageName = "UnitList.Selected"; h.usingFieldName = "element_type"; }).GetComponent<UISprite>();
		UISprite unit = Loaded<UnitDataItemSprite>(h => { h.messageName = "UnitList.Selected"; h.usingFieldName = "unit_id"; }).GetComponent<UISprite>();
		UISprite filter = Make("Filter").AddComponent<UISprite>();
		Loaded<BtnFilterAndSortHandler>(h => { h.spriteFilter = filter; h.labelSort = Make("Sort").AddComponent<UILabel>(); });
		List<Message> ready = Heard("DialogFilterAndSort.ButtonStatusIsReady");
		Host.Frame();

		MessageManager.Send("Home.Rank", "rank_gold");
		MessageManager.Send("UnitList.Selected", (object)Unit(1, 99));
		MessageManager.Send("DialogFilterAndSort.UpdateStatusLabel", (object)new DialogFilterAndSortHandler.DataInit { filterFieldName = "Water", sortFieldName = "level" });

		Assert.Single(ready);
		Assert.Equal(new[] { "rank_gold", "element_2", "u101", "ico_element_2" }, new[] { rank.spriteName, element.spriteName, unit.spriteName, filter.spriteName });
		MessageManager.Send("DialogFilterAndSort.UpdateStatusLabel", (object)new DialogFilterAndSortHandler.DataInit { filterFieldName = "None", sortFieldName = "level" });
		Assert.Equal("ico_element_all", filter.spriteName);
	}

	[Fact]
	public void TheExpBarFillsUpThenClimbsToTheNewLevelsShare()
	{
		GameObject bar = Make("ExpBar");
		bar.SetActive(false);
		UISlider slider = bar.AddComponent<UISlider>();
		bar.AddComponent<SliderHandler>();
		bar.AddComponent<SliderInitHandler>().messageName = "Slider.SetValue";
		bar.AddComponent<SliderMessageHandler>().messageName = "Slider.PlayAnim";
		bar.SetActive(true);
		Loaded<ExpBarAnimController>(c => { c.messageName = "PowerUp.ExpBar"; c.sliderGameObj = bar; c.duration = 1.5f; });
		UISlider levelBar = Loaded<DataObjectSliderMessageHandler>(h => { h.messageName = "UnitList.Selected"; h.goalValueField = "unit_level"; h.maxValueField = "max_unit_level"; }).GetComponent<UISlider>();
		slider.value = 0.5f;
		SliderAnimations anims = new SliderAnimations();
		anims.addAnim(SliderAnimations.SliderAnim.EnumStartFrom.Current, 1f, 1f);
		anims.addAnim(SliderAnimations.SliderAnim.EnumStartFrom.Zero, 30f, 60f);

		MessageManager.Send("PowerUp.ExpBar", (object)anims);
		MessageManager.Send("UnitList.Selected", (object)Unit(33, 99));
		Host.Frames(15);
		Assert.InRange(slider.value, 0.6f, 0.9f);
		RunUntil(() => slider.value == 1f, "the bar fills up");
		RunUntil(() => slider.value < 0.5f, "the new level starts from zero");
		RunUntil(() => slider.value == 0.5f, "the bar climbs to the new level's share");
		Assert.Equal(1f / 3f, levelBar.value, 3);
		MessageManager.Send("Slider.SetValue", "not a number");
		Assert.Contains("Error: MessageValue=not a number", Host.Logs);
	}

	[Fact]
	public void ButtonsAndCollidersTurnOnAndOffAsTheMessageSays()
	{
		UIButton buy = Loaded<ButtonActiveHandler>(MakeButton("Buy"), h => h.messageName = "Shop.CanBuy").GetComponent<UIButton>();
		UIButton cancel = Loaded<ButtonActiveHandler>(MakeButton("Cancel"), h => { h.messageName = "Shop.CanBuy"; h.reverseActive = true; }).GetComponent<UIButton>();
		UIButton water = Loaded<BtnEnableMsgElemTypeListener>(MakeButton("Water"), h => { h.messageName = "UnitList.FilterElement"; h.elementType = Constants.ElementType.Water; }).GetComponent<UIButton>();
		Collider list = Loaded<ColliderEnableMsgListener>(With<BoxCollider>("List"), h => { h.messageName = "UnitList.Locked"; h.reverseEnable = true; }).GetComponent<Collider>();
		GameObject blocker = With<BoxCollider>("Blocker");
		UISprite blockerSprite = Loaded<ScreenBlockerHandler>(blocker, h => { }).GetComponent<UISprite>();
		GameObject badge = Make("Badge");
		Loaded<GameObjectActiveHandler>(h => { h.messageName = "Home.Badge"; h.gameObjs = new[] { badge }; h.ifSwitch = true; });

		MessageManager.Send("Shop.CanBuy", "false");
		MessageManager.Send("UnitList.FilterElement", "Flame");
		MessageManager.Send("UnitList.Locked", "true");
		MessageManager.Send("CommonUI.DisplayScreenBlocker", "false");
		MessageManager.Send("Home.Badge", "");
		Assert.Equal(new[] { false, true, true, false, false, false, false }, new[] { buy.isEnabled, cancel.isEnabled, water.isEnabled, list.enabled, blocker.GetComponent<Collider>().enabled, blockerSprite.enabled, badge.activeSelf });

		MessageManager.Send("UnitList.FilterElement", "water");
		MessageManager.Send("CommonUI.DisplayScreenBlocker", "true");
		MessageManager.Send("Home.Badge", "true");
		Assert.Equal(new[] { false, true, true, true }, new[] { water.isEnabled, blocker.GetComponent<Collider>().enabled, blockerSprite.enabled, badge.activeSelf });
	}

	[Fact]
	public void TexturesShowTheImageTheMessageNames()
	{
		Texture2D home = new Texture2D(4, 4);
		Host.AddResource("img/bg_home", home);
		Texture2D large = new Texture2D(8, 8);
		Host.AddBundleAsset(string.Format(Constants.AssetBundle.BundlePaths["units"], "u101"), "u101_large", large);
		Sprite skin = Sprite.Create(large, new Rect(0f, 0f, 8f, 8f), Vector2.zero);
		Host.AddBundleAsset(string.Format(Constants.AssetBundle.BundlePaths["units"], "s7"), "s7_large", skin);
		Server.Answer("bundles/units/pc_u101.unity3d", "bundle");
		Server.Answer("bundles/units/pc_s7.unity3d", "bundle");
		PlayerPrefs.SetString(LocalStorage<DataAssetBundleList>.StorageKey, "{\"assets\":{\"units\":{\"u101\":{\"BundleName\":\"u101\",\"VersionNumber\":2},\"s7\":{\"BundleName\":\"s7\",\"VersionNumber\":1}}}}");
		UITexture background = Loaded<TextureMessageHandler>(h => { h.messageName = "Home.Background"; h.scale = new Vector3(2f, 2f, 1f); }).GetComponent<UITexture>();
		UITexture profile = Loaded<UnitDataItemTexture>(h => { h.messageName = "UnitList.Selected"; h.usingFieldName = "unit_id"; h.size = new Vector2(320f, 480f); }).GetComponent<UITexture>();
		SpriteRenderer art = Loaded<UnitDataItemSpriteRenderer>(h => { h.messageName = "UnitList.Selected"; h.usingFieldName = "skin_code"; }).GetComponent<SpriteRenderer>();
		Host.Frame();

		MessageManager.Send("Home.Background", "bg_home");
		MessageManager.Send("UnitList.Selected", (object)Unit(1, 99));
		RunUntil(() => profile.mainTexture != null && art.sprite != null, "the unit's pictures are downloaded");

		Assert.Same(home, background.mainTexture);
		Assert.Equal(new Vector3(2f, 2f, 1f), background.transform.localScale);
		Assert.Same(large, profile.mainTexture);
		Assert.Equal(320, profile.width);
		Assert.Equal("s7", art.sprite.name);
		MessageManager.Send("Home.Background", "");
		MessageManager.Send("UnitList.DisplayProfile", "false");
		Assert.Null(background.mainTexture);
		Assert.True(profile.mainTexture == null && !profile.enabled);
	}

	[Fact]
	public void TweensPlayForwardAndBackAsTheMessageSays()
	{
		UISprite blocker = Loaded<ScreenBlockerHandler>(With<BoxCollider>("Blocker"), h => { }).GetComponent<UISprite>();
		GameObject menu = Make("Menu");
		TweenPosition slide = menu.AddComponent<TweenPosition>();
		slide.to = new Vector3(0f, 200f, 0f);
		slide.duration = 0.5f;
		slide.enabled = false;
		Loaded<TweenMessageHandler>(menu, h => { h.messageName = "Home.Menu"; h.blockScreenWhenForwardPlay = true; h.sendDisplayNextContentMessage = true; });
		TweenPosMsgOption badge = Loaded<TweenPosMsgOption>(t => { t.messageName = "Home.Menu"; t.messageValue = "false"; t.to = Vector3.one; t.duration = 0.5f; t.enabled = false; });
		List<Message> next = Heard("CommonUI.DisplayNextContent");
		Host.Frame();

		MessageManager.Send("Home.Menu", "true");
		Assert.True(blocker.enabled);
		RunUntil(() => next.Count == 1, "the menu has slid in");
		Assert.Equal(new Vector3(0f, 200f, 0f), menu.transform.localPosition);
		Assert.Equal(Vector3.zero, badge.transform.localPosition);

		MessageManager.Send("Home.Menu", "false");
		Assert.False(blocker.enabled);
		RunUntil(() => next.Count == 2, "the menu has slid out");
		Assert.Equal(Vector3.zero, menu.transform.localPosition);
		Assert.Equal(Vector3.one, badge.transform.localPosition);
	}
}
