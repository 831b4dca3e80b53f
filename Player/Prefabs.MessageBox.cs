using MessageBox;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The message boxes' prefabs: the pool "Message Box" (the box's base and a template per box type) and, under it,
/// the pool "Message Layout" (the layouts shown in a box), as MessageBoxController and MessageLayoutTool find them.
/// </summary>
public static partial class Prefabs
{
	static void RegisterMessageBox()
	{
		GameObject boxes = Prefab("Prefab/Pools/Message Box Pool");
		SpawnPool boxPool = boxes.AddComponent<SpawnPool>();
		boxPool.poolName = "Message Box";
		GameObject boxBase = Host.CreatePrefab("Message Box Base");
		boxBase.AddComponent<UIPanel>();
		boxPool.prefabList.Add(boxBase.transform);
		boxPool.prefabList.Add(BoxTemplate<MessageBoxView>("Confirm Message", 2).transform);
		boxPool.prefabList.Add(BoxTemplate<MessageBoxView>("OneClick Message", 1).transform);
		boxPool.prefabList.Add(BoxTemplate<MessageBoxView>("Notice Message", 0).transform);
		FairyNoticeView fairy = BoxTemplate<FairyNoticeView>("Fairy Notice Message", 0);
		fairy.spriteFairy = Child(fairy.gameObject, "Sprite Fairy").AddComponent<UISprite>();
		boxPool.prefabList.Add(fairy.transform);

		SpawnPool layoutPool = Child(boxes, "Message Layout").AddComponent<SpawnPool>();
		layoutPool.poolName = "Message Layout";
		Normal normal = BoxLayout<Normal>(ELayout.Normal);
		normal.contentLabel = Child(normal.gameObject, "Label Content").AddComponent<UILabel>();
		FairyNoticeLayout fairyLayout = BoxLayout<FairyNoticeLayout>(ELayout.FairyNoticeLayout);
		fairyLayout.contentLabel = Child(fairyLayout.gameObject, "Label Content").AddComponent<UILabel>();
		UnitIconLayout units = BoxLayout<UnitIconLayout>(ELayout.UnitIcon);
		units.iconGrid = Child(units.gameObject, "Icon Grid").AddComponent<UIGrid>();
		units.iconGrid.cellWidth = units.iconGrid.cellHeight = 120f;
		units.contentLabel = Child(units.gameObject, "Label Content").AddComponent<UILabel>();
		FriendInviteLayout invite = BoxLayout<FriendInviteLayout>(ELayout.FriendInvite);
		invite.label_memberName = Child(invite.gameObject, "Label Member Name").AddComponent<UILabel>();
		invite.label_description = Child(invite.gameObject, "Label Description").AddComponent<UILabel>();
		layoutPool.prefabList.AddRange(new[] { normal.transform, fairyLayout.transform, units.transform, invite.transform });
		foreach (ELayout type in new[] { ELayout.Shop, ELayout.SpriteLayout, ELayout.AtlasSprite })
		{
			SpriteLayout layout = BoxLayout<SpriteLayout>(type);
			layout.sprite = Child(layout.gameObject, "Sprite Icon").AddComponent<UISprite>();
			layout.contentLabel = Child(layout.gameObject, "Label Content").AddComponent<UILabel>();
			layoutPool.prefabList.Add(layout.transform);
		}
	}

	/// <summary>A box's template: background, title, the anchors the layout and buttons sit at, and the tween that slides it in and out.</summary>
	static T BoxTemplate<T>(string name, int buttons) where T : MessageBoxView
	{
		GameObject template = Host.CreatePrefab(name);
		T view = template.AddComponent<T>();
		view.background = Child(template, "Background").AddComponent<UISprite>();
		view.anchorTop = Child(template, "Anchor Top").transform;
		view.labelTitle = Child(Child(view.anchorTop.gameObject, "Title Object"), "Label Title").AddComponent<UILabel>();
		view.anchorCenter = Child(template, "Anchor Center").transform;
		view.anchorBottom = Child(template, "Anchor Bottom").transform;
		if (buttons > 0) view.confirmButton = BoxButton(view.anchorBottom.gameObject, "Button Confirm");
		if (buttons > 1) view.cancleButton = BoxButton(view.anchorBottom.gameObject, "Button Cancel");
		// a notice closes when it is touched anywhere
		if (buttons == 0) template.AddComponent<BoxCollider>();
		view.displayTween = template.AddComponent<TweenPosition>();
		view.displayTween.enabled = false;
		return view;
	}

	static UIButton BoxButton(GameObject parent, string name)
	{
		GameObject button = Child(parent, name);
		button.AddComponent<UISprite>();
		button.AddComponent<BoxCollider>();
		Child(button, "Label").AddComponent<UILabel>();
		return button.AddComponent<UIButton>();
	}

	/// <summary>A layout, named as MessageLayoutTool spawns it: "Layout_" and the layout's type.</summary>
	static T BoxLayout<T>(ELayout type) where T : MessageLayout
	{
		return Host.CreatePrefab("Layout_" + type).AddComponent<T>();
	}
}
