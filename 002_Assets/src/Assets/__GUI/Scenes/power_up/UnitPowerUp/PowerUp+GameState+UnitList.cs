/*
 * Drives the power-up screen state in which the player picks a base unit. Entering shows the base
 * marquee, hides the material marquee, clears skill-up icons, recomputes which units may serve as
 * a base, and slides the unit list in. Entered lifts the touch blocker and starts the upgrade help
 * coroutine. Leaving hides both marquees and the list, sends the navigation bar to the top, and
 * blocks touches again.
 */
using UnityEngine;

public class PowerUpGameStateUnitList : PowerUpGameStateBase
{
    public PowerUpGameStateUnitList()
        : base()
    {
    }

    public override void Entering()
    {
        parentCtrl.marqueeSelectBase.SetActive(true);
        parentCtrl.marqueeSelectMaterial.SetActive(false);
        PowerUpUnitIconStatusHandler.HideSkillExpUpIcon();
        PowerUpUnitIconStatusHandler.SetUnitIconStatus();
        ShowUnitList();
    }

    public override void Entered()
    {
        parentCtrl.EnableTouchBlocker(false);
        parentCtrl.StartCoroutine(parentCtrl.displayUpgradeHelp());
    }

    public override void Leaving()
    {
        parentCtrl.marqueeSelectBase.SetActive(false);
        parentCtrl.marqueeSelectMaterial.SetActive(false);

        HideUnitList();
        MessageManager.Send(MsgPathCommonUI.NaviBarMoveToTop, bool.TrueString);

        parentCtrl.EnableTouchBlocker(true);
    }

    #region Private Methods

    protected void ShowUnitList()
    {
        // Any list camera motion still running is stopped first, so it does not compete with the
        // slide-in.
        parentCtrl.stopUnitListCameraMoving();
        parentCtrl.slideInCameraForUnitList();
        MessageManager.Send(MsgPathCommonUI.DragCameraScrollToTop, string.Empty);
        MessageManager.Send(MsgPath.Scene.TopCommonUIActive, bool.FalseString);
        MessageManager.Send("UnitPowerUp.DisplayUnitList", bool.TrueString);
        MessageManager.Send(MsgPathCommonUI.DisplayButtonBackToDeck, bool.TrueString);
    }

    protected void HideUnitList()
    {
        parentCtrl.stopUnitListCameraMoving();
        parentCtrl.animUnitListSlideOut();
        MessageManager.Send("UnitPowerUp.DisplayUnitList", bool.FalseString);
    }

    #endregion
}
