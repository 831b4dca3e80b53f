/*
 * Builds two info panels, one for the local player and one for the rival, from the shared result
 * in CommData.BattlePVP.item, and later plays a win or lose animation on each. The list view
 * creates the panels, and this controller finds them again by the fixed names it gives them. Init
 * must therefore run before MemberInfo. Each panel shows the first unit of its party as an icon,
 * which is moved onto this controller's layer once it has loaded.
 */
using UnityEngine;


namespace BattlePvpResult
{
	public class MemberInfoListController : FrameBaseController
	{
		/// <summary>
		/// Names given to the created panels; OnStateMemberInfo looks the panels up by these names.
		/// </summary>
		protected const string MEMBER_INFO_NAME = "member info";
		protected const string RIVAL_INFO_NAME = "rival info";
		
		public MemberInfoListView view = null;


		private void Start()
		{
		}
#region Init
		private void InitView()
		{
			CreateMemberInfo();
			CreateRivalInfo();
		}

		private void CreateMemberInfo()
		{
			MemberInfoView memberView = view.CreateView();

			DataBattlePvp.Item item = CommData.BattlePVP.item;

			DataMemberInfo memberInfo = new DataMemberInfo(){
				name = item.member_info.member_name,
				level = string.Format("LV. {0}", item.member_info.member_level),
				honorName = DataMasterHonorList.GetDisplayName(item.honor_level),
				record = BattlePvpResultManager.LocStringFormat("sc_battle_pvp_entrance_record_value", 
					(item.member_info.pvp_won_count + (item.is_won == 1? 1 : 0)),
					(item.member_info.pvp_lost_count + (item.is_won != 1? 1 : 0))) 
			};

			DataInitMemberInfoView initParameter = new DataInitMemberInfoView(){
				name = MEMBER_INFO_NAME,
				position = new Vector3(-168f,146f,0f),
				memberInfo = memberInfo
			};

			memberView.name = initParameter.name;
			memberView.transform.localPosition = initParameter.position;
			memberView.labelMemberName.text = initParameter.memberInfo.name;
			memberView.labelHonorName.text = initParameter.memberInfo.honorName;
			memberView.labelRecord.text = initParameter.memberInfo.record;

			// Uses the first unit of party_a in the pre-battle record; an empty unit list throws
			// here.
			DataUnitBase unitBase = item.record.before.party_a.units[0];
			UnitIconRuntimePool.GetUnitIcon(
				unitBase.unit_id, unitBase.unit_level.ToString(), memberView.transform, new Vector3(-84f,44f,0f), Vector3.one, 
				(Transform icon) => { IconCreatedCallback(icon);});
		}

		private void CreateRivalInfo()
		{
			MemberInfoView memberView = view.CreateView();

			DataBattlePvp.Item item = CommData.BattlePVP.item;

			DataMemberInfo memberInfo = new DataMemberInfo(){
				name = item.rival_info.member_name,
				level = string.Format("LV. {0}", item.rival_info.member_level),
				honorName = DataMasterHonorList.GetDisplayName(item.rival_info.honor_level),
				record = BattlePvpResultManager.LocStringFormat("sc_battle_pvp_entrance_record_value", 
					(item.rival_info.pvp_won_count + (item.is_won != 1? 1 : 0)),
                    (item.rival_info.pvp_lost_count + (item.is_won == 1? 1 : 0))) 
			};

			DataInitMemberInfoView initParameter = new DataInitMemberInfoView(){
				name = RIVAL_INFO_NAME,
				position = new Vector3(168f,146f,0f),
				memberInfo = memberInfo
			};

			memberView.name = initParameter.name;
			memberView.transform.localPosition = initParameter.position;
			memberView.labelMemberName.text = initParameter.memberInfo.name;
			memberView.labelHonorName.text = initParameter.memberInfo.honorName;
			memberView.labelRecord.text = initParameter.memberInfo.record;

			// The rival icon comes from party_b and uses the same offset inside its panel as the
			// member icon.
			DataUnitBase unitBase = item.record.before.party_b.units[0];
			UnitIconRuntimePool.GetUnitIcon(
				unitBase.unit_id, unitBase.unit_level.ToString(), memberView.transform, new Vector3(-84f,44f,0f), Vector3.one, 
				(Transform icon) => { IconCreatedCallback(icon);});
		}

		/// <summary>
		/// Puts the pooled icon and all of its children on this controller's layer so that they
		/// match the rest of this UI.
		/// </summary>
		private void IconCreatedCallback(Transform unitIcon)
		{
			UITools.ChangeLayersRecursively(unitIcon, gameObject.layer);
		}
#endregion
		private void OnStateMemberInfo()
		{
			// Get returns null when InitView has not created the panels, and the property access
			// below then throws.
			MemberInfoView memberInfoView = view.Get(MEMBER_INFO_NAME);
			// Reading resultWin or resultLose instantiates that prefab on first access. Both
			// branches test is_won against 1, so the two panels always get opposite results.
			if(CommData.BattlePVP.item.is_won == 1)
			{
				memberInfoView.resultWin.replay = true;
			}
			else
			{
				memberInfoView.resultLose.replay = true;
			}

			MemberInfoView rivalInfoView = view.Get(RIVAL_INFO_NAME);
			if(CommData.BattlePVP.item.is_won != 1)
			{
				rivalInfoView.resultWin.replay = true;
			}
			else
			{
				rivalInfoView.resultLose.replay = true;
			}
		}

		protected override void HdrStateChanged (Message msg)
		{
			// Only Init and MemberInfo do work; any other state passes through the switch with no
			// effect.
			BattlePvpResultManager.State state = CommTools.ParseEnum<BattlePvpResultManager.State>(msg.MessageValue);

			switch(state)
			{
			case BattlePvpResultManager.State.Init:
				InitView();
				break;
			case BattlePvpResultManager.State.MemberInfo:
				OnStateMemberInfo();
				break;
			}
		}
	}
}
