/*
 * Game state that plays the power-up animation. On entry it sends the base and material unit ids,
 * shows the animation panel and hides the unit count, footer and navigation bar. It then sends
 * reset, init and play in that order.
 */
using UnityEngine;

public class PowerUpGameStateAnim : PowerUpGameStateBase
{
    public override void Entering()
    {
        // Runs first so the animation has its unit ids before Reset, Init and Play are sent.
        InitView();

        MessageManager.Send( "UnitPowerUp.DisplayAnimPanel", bool.TrueString );
        parentCtrl.ShowUnitCount( false );
        MessageManager.Send( "Scene.BottomCommonUIActive", bool.FalseString );
        MessageManager.Send( "CommonUI.NaviBarMoveToInvisible", bool.TrueString );

        MessageManager.Send( "PowerUpAnim.Reset" );
        MessageManager.Send( "PowerUpAnim.Init" );
        MessageManager.Send( "PowerUpAnim.Play" );
    }
    
    public override void Entered()
    {
        MessageManager.Send( "UnitPowerUp.StartPowerUpAnim" );
    }
    
    public override void Leaving()
    {
        MessageManager.Send( "UnitPowerUp.DisplayAnimPanel", bool.FalseString );
    }

    protected void InitView()
    {
		DataPowerUpAnimInit data = new DataPowerUpAnimInit();

        // ベースユニットID
        data.baseUnitId = parentCtrl.GetBaseUnit().unit_id;

        // 素材ユニットIDリスト
        System.Collections.Generic.List<DataUnitList.DataUnitItem> tmpUnits = parentCtrl.expUnits.getUnits();
        // Material ids are added in the order getUnits returns them.
        foreach( DataUnitList.DataUnitItem unit in tmpUnits )
        {
            data.materialUnitIds.Add( unit.unit_id );
        }

        MessageManager.Send( "UnitPowerUp.InitPowerUpAnim", data );
    }
}
