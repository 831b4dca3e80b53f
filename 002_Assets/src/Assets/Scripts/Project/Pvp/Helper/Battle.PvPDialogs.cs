/*
 * Static helpers that open the PvP entrance message boxes. One is a timed notice for a level that
 * is too low. One is a ticket-shortage confirm that shows an icon. One is a crystal purchase
 * confirm whose text includes the ticket recovery price. Each helper hands the caller's callbacks
 * straight to its box, so what happens after a button tween finishes is decided by the caller, as
 * Ticket.NotEnoughHandler does.
 */
using UnityEngine;
using System;

namespace Battle.PvP
{
    public class Dialog
    {
        public static void ShowLevelNotEnough(float duration, Action callbackOnFinished)
        {
            // The notice gets localization keys as they are. The two dialogs below resolve their
            // text through Localization before building the box.
            MessageBox.FairyNotice.Show("sc_battle_pvp_entrance_title_level_required", "sc_battle_pvp_entrance_level_required", duration, callbackOnFinished);
        }

        public static void ShowTicketNotEnough(string iconName, Action onConfirmTweenFinished, Action onCancelTweenFinished)
        {
            var upgradeCommon = new MessageBox.CommSpriteConfirm()
            {
                titleLabel = Localization.instance.Get("sc_battle_pvp_entrance_not_enough_ticket_title"),
                contentLabel = Localization.instance.Get("sc_battle_pvp_entrance_not_enough_ticket"),
                confirmButtonLabel = Localization.instance.Get("sc_battle_pvp_entrance_button_ticket_shop"),
                cancelButtonLabel = Localization.instance.Get("sc_common_lbl_back"),
                iconName = iconName,
                OnConfirmButtonTweenFinished = onConfirmTweenFinished,
                OnCancelButtonTweenFinished = onCancelTweenFinished
            };

            upgradeCommon.Display();
        }

        public static void ShowBuyTicketUsingCrystal(Action OnConfirmTweenFinished, Action OnCancelTweenFinished)
        {
            new MessageBox.ShopConfirm()
            {
                // The localized message is used as a format string with the recovery price as its
                // argument, so the cost shown is the same value OnConfirmBuyTicket compares
                // against the diamond balance.
                contentLabel = string.Format("crystal_shop_ticket_recovery_confirm_msg".Localize(), Setting.PRICE_OF_RECOVER_PVP_TICKETS),
                confirmButtonLabel = "Sc_battle_quest_btn_buy".Localize(),
                cancelButtonLabel = "Sc_battle_quest_btn_cancel".Localize(),
                iconName = "ticket_shop",
                OnConfirmButtonTweenFinished = OnConfirmTweenFinished,
                OnCancelButtonTweenFinished = OnCancelTweenFinished
            }.Display();
        }
    }
}
