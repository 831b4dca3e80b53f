using BattlePvpHonorList;
using UnityEngine;

/// <summary>
/// The PvP levels' prefabs that their scenes hand their scripts in the inspector: the result's member info, reward
/// title and reward line with their marks; the honor list's honor level with its rewards; a line of the rankings.
/// </summary>
public static partial class Prefabs
{
	/// <summary>A player's info on the result: name, honor, record; the win or lose mark it adds.</summary>
	public static GameObject PvpResultMemberInfo()
	{
		GameObject info = Host.CreatePrefab("Member Info");
		BattlePvpResult.MemberInfoView view = info.AddComponent<BattlePvpResult.MemberInfoView>();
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
		title.AddComponent<BattlePvpResult.RewardTitleView>();
		title.AddComponent<AnimGroupHandler>();
		Child(title, "Clear_Image").AddComponent<UISprite>();
		Child(title, "Clear_Glow").AddComponent<UISprite>();
		return title;
	}

	/// <summary>A line of the result's rewards: its text and its mark (crystal, honor, unit icon, equipment).</summary>
	public static GameObject PvpRewardDetail()
	{
		GameObject detail = Host.CreatePrefab("Reward Detail");
		BattlePvpResult.RewardDetailView view = detail.AddComponent<BattlePvpResult.RewardDetailView>();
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

	/// <summary>An honor level of the honor list: its name, the battle points it needs, its rewards one under another.</summary>
	public static GameObject PvpHonorReward()
	{
		GameObject reward = Host.CreatePrefab("Reward");
		BattlePvpHonorList.RewardView view = reward.AddComponent<BattlePvpHonorList.RewardView>();
		view.labelHonorName = Child(reward, "Label Honor Name").AddComponent<UILabel>();
		view.labelNeededBattlePoint = Child(reward, "Label Needed Battle Point").AddComponent<UILabel>();
		view.spriteBackground = Child(reward, "Background").AddComponent<UISprite>();
		view.spriteMainLine = Child(reward, "Main Line").AddComponent<UISprite>();
		view.contentArea = Child(reward, "Content Area");
		ContentListView contents = Child(view.contentArea, "Content List").AddComponent<ContentListView>();
		view.contentListView = contents;

		contents.prefabContentCrystal = Host.CreatePrefab("Content Crystal");
		ContentDiamondView crystal = contents.prefabContentCrystal.AddComponent<ContentDiamondView>();
		crystal.labelName = Child(contents.prefabContentCrystal, "Label Name").AddComponent<UILabel>();
		crystal.spriteIcon = Child(contents.prefabContentCrystal, "Icon").AddComponent<UISprite>();

		contents.prefabContentUnit = Host.CreatePrefab("Content Unit");
		ContentUnitView unit = contents.prefabContentUnit.AddComponent<ContentUnitView>();
		unit.labelName = Child(contents.prefabContentUnit, "Label Name").AddComponent<UILabel>();
		GameObject rarity = Child(contents.prefabContentUnit, "Rarity");
		rarity.AddComponent<UIGrid>().cellWidth = 20f;
		unit.rarityView = rarity.AddComponent<RarityView>();
		unit.rarityView.prefabSpriteStar = Host.CreatePrefab("Star");
		unit.rarityView.prefabSpriteStar.AddComponent<UISprite>();

		contents.prefabContentEqpt = Host.CreatePrefab("Content Equipment");
		ContentEqptView eqpt = contents.prefabContentEqpt.AddComponent<ContentEqptView>();
		eqpt.labelName = Child(contents.prefabContentEqpt, "Label Name").AddComponent<UILabel>();
		eqpt.prefabEqptImage = Host.CreatePrefab("Equipment Image");
		eqpt.prefabEqptImage.AddComponent<EqptImageHandler>();
		contents.prefabSpriteSeperateLine = Host.CreatePrefab("Line");
		contents.prefabSpriteSeperateLine.AddComponent<UISprite>();
		return reward;
	}

	/// <summary>A line of the rankings: rank (or its medal for the top three), the player's name, level, honor, wins
	/// and losses, the leader's icon.</summary>
	public static GameObject PvpRankingRecord()
	{
		GameObject record = Host.CreatePrefab("Person Record");
		Child(record, "member_name").AddComponent<UILabel>();
		Child(record, "rank").AddComponent<UILabel>();
		GameObject result = Child(record, "battle_result");
		Child(result, "won_count").AddComponent<UILabel>();
		Child(result, "lost_count").AddComponent<UILabel>();
		Child(Child(record, "level"), "member_level").AddComponent<UILabel>();
		Child(Child(record, "honor"), "honor_name").AddComponent<UILabel>();
		Child(record, "rank_img").AddComponent<UISprite>();
		UnitIcon(Child(record, "ranking_unit_icon"));
		return record;
	}
}
