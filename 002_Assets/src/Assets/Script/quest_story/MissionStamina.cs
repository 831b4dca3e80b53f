/*
 * Shows shop confirmation dialogs for two blocking cases: running out of stamina and a full unit
 * box. execute offers a stamina recovery when the member has diamonds, and otherwise points the
 * player to the crystal shop. expandUnitCapacity offers a capacity purchase, with cancel leading
 * to the deck scene, unless the static flag asks for a UnitList.DisplayOverMaxUnitCapacity message
 * instead.
 */
using UnityEngine;

public class MissionStamina
{
	/// <summary>
	/// Static, so one setting affects every MissionStamina. When true, expandUnitCapacity only
	/// sends the message and shows no dialog.
	/// </summary>
	public static bool willSendExpandUnitCapacityMessage = false;

	public void execute()
	{
		MessageBox.ShopConfirm confirm = new MessageBox.ShopConfirm();
		confirm.titleLabel = Localization.instance.Get("Sc_quest_story_ST_Title");
		confirm.contentLabel = Localization.instance.Get("Sc_quest_story_ST_recover_messsage");

		if (CommCtrl.memberMe.diamond > 0)
		{
			confirm.confirmButtonLabel = Localization.instance.Get("Sc_quest_story_ST_button_recover");
			// Buy is called right away while the dialog is being built, not from the confirm
			// button.
			ShoppingMall.Buy(Mall.ShopType.StaminaRecovery, false);
		}
		else
		{
			confirm.contentLabel += "\n\n" + Localization.instance.Get("Sc_quest_story_ST_crystal_msg");
			confirm.confirmButtonLabel = Localization.instance.Get("Sc_quest_story_ST_button_crystal_buy");
			// The scene change waits until the confirm button's tween has finished.
			confirm.OnConfirmButtonTweenFinished = () =>
			{
				MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_crystal_shop"));
			};
		}
		confirm.cancelButtonLabel = Localization.instance.Get("Sc_quest_story_ST_button_cancel");
		confirm.iconName = "potion_shop";
		confirm.Display();
	}

	public void expandUnitCapacity()
	{
		if (willSendExpandUnitCapacityMessage)
		{
			MessageManager.Instance.SendToListeners(new Message("UnitList.DisplayOverMaxUnitCapacity",string.Empty));
			return;
		}

		MessageBox.ShopConfirm expandConfirm = new MessageBox.ShopConfirm();
		expandConfirm.titleLabel = Localization.instance.Get("Sc_quest_story_expand_unit_capacity_Title");
		expandConfirm.confirmButtonLabel = Localization.instance.Get("Sc_quest_story_expand_unit_capacity_Confirm");
		expandConfirm.cancelButtonLabel = Localization.instance.Get("Sc_quest_story_expand_unit_capacity_Cancel");
		expandConfirm.contentLabel = Localization.instance.Get("Sc_quest_story_expand_unit_capacity_Content");

		expandConfirm.OnConfirmButtonClicked = () => 
		{
			ShoppingMall.Buy(Mall.ShopType.ExtendUnitCapacity, false);
		};

		expandConfirm.OnCancelButtonClicked = () => 
		{
			MessageManager.Instance.SendToListeners (new Message ("Scene.ChangeWithLeaveAnimation", "sc_deck"));
		};

		expandConfirm.iconName = "wepon_deck";
		expandConfirm.Display();
	}
}
