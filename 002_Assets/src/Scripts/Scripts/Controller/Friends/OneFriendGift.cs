/*
 * One row of the gift list. GiftListController sends eventSetup with a DataFriendGift, which fills
 * the name, received date, level and gift labels. It also stores the member id, which getMemberId
 * later returns so the row can be found, and places that id in the collect button's message value.
 */
using UnityEngine;
using System;

public class OneFriendGift : MessageBehaviour {

	public UILabel		labelName;
	public UILabel		labelPatrolTime;
	public GameObject	unitIcon;
	public UILabel		labelGiftName;
	public ButtonMessageHandler collectGiftMsgHandler;

	private DataFriendGiftList.DataFriendGift data = null;

	protected override void OnAwake() {
	}
	
	private void OnDestroy() {
	}

	private void eventSetup(DataFriendGiftList.DataFriendGift srcData) {
		this.data = srcData;
		// The received time is parsed with Convert.ToDateTime and shown in year-month-day form
		// without the time of day.
		DateTime receivedAt = Convert.ToDateTime(this.data.gift_received_at);
		string receivedDate = receivedAt.ToString("yyyy-MM-dd");
		if(this.data != null) {
			this.setLabelName(this.data.member_name);
			this.setLabelPatrolTime(receivedDate);
			this.setLabelLevel(this.data.member_level);
			this.setLabelGiftName();
			this.setBtnMsgValue(this.data.member_id);
		}
	}

	public string getMemberId() {
		if(this.data != null) {
			return this.data.member_id;
		}
		else {
			return string.Empty;
		}
	}

	private void setLabelName(string text) {
		if(this.labelName != null) {
			this.labelName.text = text;
		}
	}

	private void setLabelPatrolTime(string time) {
		if(this.labelPatrolTime != null) {
			this.labelPatrolTime.text = "訪れた日:" + time;
		}
	}

	private void setLabelGiftName() {
		if(this.data != null) {
			string giftName = string.Empty;
			// friend_gift_type must parse as an integer. Only type 1 gets a name: FP followed by
			// the coin value right-aligned to three characters, so coin 5 gives FP plus three
			// spaces plus 5. Any other type shows an empty name.
			int giftType = int.Parse(this.data.friend_gift_type);
			switch(giftType) {
				case 1:
					giftName = "FP " + this.data.coin.PadLeft(3, ' ');
					break;
			}
			this.setLabelGiftName(giftName);
		}
	}

	private void setLabelGiftName(string text) {
		if(this.labelGiftName != null) {
			this.labelGiftName.text = text;
		}
	}

	private void setLabelLevel(string level) {
		// Levels are padded to two digits: 7 becomes Lv.07, while 123 stays Lv.123.
		UITools.setChildLabelText(this.unitIcon, "Level Text", "Lv." + level.PadLeft(2, '0'));
	}

	private void setBtnMsgValue(string msgValue) {
		if(this.collectGiftMsgHandler != null) {
			this.collectGiftMsgHandler.messageValue = msgValue;
		}
	}

}
