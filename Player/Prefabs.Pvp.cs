using BattlePvpResult;
using UnityEngine;

/// <summary>
/// The PvP levels' prefabs that their scenes hand their scripts in the inspector: the result's member info, reward
/// title and reward line with their marks.
/// </summary>
public static partial class Prefabs
{
	/// <summary>A player's info on the result: name, honor, record; the win or lose mark it adds.</summary>
	public static GameObject PvpResultMemberInfo()
	{
		GameObject info = Host.CreatePrefab("Member Info");
		MemberInfoView view = info.AddComponent<MemberInfoView>();
		view.labelMemberName = Child(info, "Label Name").AddComponent<UILabel>();
		view.labelHonorName = Child(info, "Label Honor").AddComponent<UILabel>();
		view.labelRecord = Child(info, "Label Record").AddComponent<UILabel>();
		view.prefabResultWin = Host.CreatePrefab("Result Win");
		view.prefabResultWin.AddComponent<AnimGroupHandler>();
		view.prefabResultLose = Host.CreatePrefab("Result Lose");
		view.prefabResultLose.AddComponent<AnimGroupHandler>();
		return info;
	}

	/// <summary>A title of the result's rewards ("reward", "rank up"): its picture and glow.</summary>
	public static GameObject PvpRewardTitle()
	{
		GameObject title = Host.CreatePrefab("Reward Title");
		title.AddComponent<RewardTitleView>();
		title.AddComponent<AnimGroupHandler>();
		Child(title, "Clear_Image").AddComponent<UISprite>();
		Child(title, "Clear_Glow").AddComponent<UISprite>();
		return title;
	}

	/// <summary>A line of the result's rewards: its text and its mark (crystal, honor, unit icon, equipment).</summary>
	public static GameObject PvpRewardDetail()
	{
		GameObject detail = Host.CreatePrefab("Reward Detail");
		RewardDetailView view = detail.AddComponent<RewardDetailView>();
		detail.AddComponent<AnimGroupHandler>();
		view.labelText = Child(detail, "Label Text").AddComponent<UILabel>();
		view.gameObjIcon = Child(detail, "Icon");
		view.prefabSpriteCrystal = Host.CreatePrefab("Sprite Crystal");
		view.prefabSpriteCrystal.AddComponent<UISprite>();
		view.prefabSpriteHonorName = Host.CreatePrefab("Sprite Honor Name");
		view.prefabSpriteHonorName.AddComponent<UISprite>();
		view.prefabUnitIcon = Resources.Load("Prefab/UnitIcon/Unit Icon") as GameObject;
		return detail;
	}
}
