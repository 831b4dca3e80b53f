/*
 * A friend-application confirm dialog. It builds a FriendInvite layout from memberName, unitCode
 * and unitLevel as text, and sets the title from a localization key each time the layout is
 * generated, replacing any title set earlier.
 */
using UnityEngine;

namespace MessageBox {
	public class FriendInviteConfirm : Confirm {		
		public string memberName;
		public string unitCode;
		public int unitLevel;
		
		override protected void GenerateDefaultLayout () {		
			var layout = MessageLayoutTool.Generate(ELayout.FriendInvite) as FriendInviteLayout;
			titleLabel = "sc_battle_reward_lbl_friend_application".Localize();
			layout.memberName = memberName;
			layout.unitCode = unitCode;
			layout.unitLevel = unitLevel.ToString();
			this.layout = layout;
		}

		override protected void GenerateWindowSetting () {
			base.GenerateWindowSetting();
		}		
	}
}
