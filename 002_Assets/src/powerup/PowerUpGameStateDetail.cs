/*
 * Game state for the combine detail view. Entering switches the marquee to material selection,
 * slides in the detail camera, updates icon states for the current base unit, and shows the detail
 * panel and common UI. Leaving hides both marquees, slides the unit list out and hides the panel.
 * Touch stays blocked from Leaving until an Entered call releases it.
 */
using UnityEngine;

/// <summary>
/// 詳細表示状態
/// </summary>
public class PowerUpGameStateDetail : PowerUpGameStateBase
{
    public override void Entering()
    {
        parentCtrl.marqueeSelectBase.SetActive(false);
        parentCtrl.marqueeSelectMaterial.SetActive(true);

        // Any running unit list camera movement is stopped before the detail camera slides in.
        parentCtrl.stopUnitListCameraMoving();

        // 経験値詳細部分用カメラをスライドイン
        parentCtrl.slideInCameraForDetailPanel();

        // スキル経験値アップ表示
        PowerUpUnitIconStatusHandler.ShowSkillExpUpIcon(parentCtrl.GetBaseUnit());
        // 素材ユニットの表示を「普通」にする
        PowerUpUnitIconStatusHandler.EnableMaterialUnits();
        // 素材にできないユニットを「素材にできない」状態にする
        PowerUpUnitIconStatusHandler.DisableCannotBeMaterialUnits(parentCtrl.GetBaseUnit());

        // 合成詳細パネルを表示する
        MessageManager.Send( "UnitPowerUp.DisplayPowerUpPanel", bool.TrueString );

        // ユニット個数を表示
        parentCtrl.ShowUnitCount( true );

        // ナビゲーションバーの表示位置を元に戻す
        MessageManager.Send( "CommonUI.NaviBarMoveToTop", bool.TrueString );
        // フッターを表示
        MessageManager.Send( "Scene.BottomCommonUIActive", bool.TrueString );
        // ユニット一覧へ戻るボタンを表示
        MessageManager.Send( "CommonUI.DisplayButtonUnitList", bool.TrueString );

        // 実行ボタンの状態を更新
        parentCtrl.UpdateSynthesizeButtonEnable();
    }

    public override void Entered()
    {
        // タッチ禁止解除
        parentCtrl.EnableTouchBlocker(false);
    }

    public override void Leaving()
    {
        parentCtrl.marqueeSelectBase.SetActive( false );
        parentCtrl.marqueeSelectMaterial.SetActive( false );

        parentCtrl.stopUnitListCameraMoving();

        // ユニットリストをスライドアウトする
        parentCtrl.animUnitListSlideOut();

        // 合成詳細パネルを非表示にする
        MessageManager.Send( "UnitPowerUp.DisplayPowerUpPanel", bool.FalseString );

        // タッチ禁止
        parentCtrl.EnableTouchBlocker(true);
    }
}
