/*
 * Adds local checks before equipping a weapon, armor or accessory, and handles swap requests that
 * move an item another unit already wears onto the selected unit. Click and swap handlers both go
 * through equipLocalCheckAvailable, which reads the member equipment, its master data, the clicked
 * unit and the stored member record. A failed check shows a localized one-button box, except the
 * same-unit case, which only logs. A swap is a coroutine: the current holder is sent "0" for that
 * slot, and only if wwwMemberEquip.success is true is the item equipped on selectedMemberUnitId.
 */
using UnityEngine;
using System.Collections;
using static VELNELIX;

/// <summary>
/// MQ版　装備コントローラ
/// </summary>
public class MQEquipmentController : EquipmentController
{
    /// <summary>
    /// The swap listeners are registered after base.OnAwake so the base setup runs first. Each
    /// Listener names its handler by string, so renaming msgChangeEqptWeapon, msgChangeEqptArmor or
    /// msgChangeEqptAccessory breaks the link.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        this.msgRegisterHelper.register ( new Listener ("Equipment.ChangeEqptUnitWeapon", this.gameObject, "msgChangeEqptWeapon"));
        this.msgRegisterHelper.register ( new Listener ("Equipment.ChangeEqptUnitArmor", this.gameObject, "msgChangeEqptArmor"));
        this.msgRegisterHelper.register ( new Listener ("Equipment.ChangeEqptUnitAccessory", this.gameObject, "msgChangeEqptAccessory"));
    }

    /// <summary>
    /// errorCode is a Localization key, such as "different_element", shown as the content under an
    /// empty title; both callbacks only log.
    /// </summary>
    protected override void showMessage(bool isSuccess, string errorCode)
    {
        MessageBox.OneClick messageBox = new MessageBox.OneClick ();
        messageBox.titleLabel = string.Empty;
        messageBox.contentLabel = Localization.instance.Get ( errorCode );
        messageBox.confirmButtonLabel = "ok";
        messageBox.OnConfirmButtonClicked = () => {
            Debug.Log("on confirm button clicked ");
        };
        messageBox.OnConfirmButtonTweenFinished = () => {
            Debug.Log("on confirm button clicked and on concealed");
        };
        messageBox.Display ();
    }

    /// <summary>
    /// MessageValue is the member equipment id, and the base equip flow starts only when the local
    /// checks pass.
    /// </summary>
    protected override void msgClickEquipWeapon(Message msg)
    {
        if ( equipLocalCheckAvailable( msg.MessageValue ) ){
            base.msgClickEquipWeapon (msg);
        }
    }

    protected override void msgClickEquipArmor(Message msg)
    {
        if ( equipLocalCheckAvailable( msg.MessageValue ) ){
            base.msgClickEquipArmor (msg);
        }
    }

    protected override void msgClickEquipAccessory(Message msg)
    {
        if ( equipLocalCheckAvailable( msg.MessageValue ) ){
            base.msgClickEquipAccessory(msg);
        }
    }

    /// <summary>
    /// Checks run in this order: same unit, then element, then member level, and the first failure
    /// returns false. clickedUnitDataItem is cast to DataUnitList.DataUnitItem, and memberMe is
    /// loaded from local storage on every call.
    /// </summary>
    private bool equipLocalCheckAvailable(string eqptId)
    {
        DataEquipmentBase.EqptBase eqpt = null;
        DataMemberEqptAll.MemberEqptBase memberEqp = CommData.memberEqptAll.getEqpt( eqptId );
        eqpt = CommData.eqptList.getDataByCode( memberEqp.equipment_code );
        DataUnitList.DataUnitItem clickedUnit = (DataUnitList.DataUnitItem)clickedUnitDataItem;
        DataMemberMe memberMe = LocalStorage<DataMemberMe>.LoadFromJson();

        // 同じユニットだったら終わり
        if ( clickedUnit.member_unit_id == memberEqp.member_unit_id ){
            // Only this failure logs instead of showing a message box.
            Debug.LogError( "you can not equip same eqpt" );
            return false;
        }

        // 属性が違ったらダメ
        if(eqpt.eqptType != CommTypes.EnumEqptType.Accessory)
        {
            // Accessories skip this check; for weapons and armor the unit's element_type must be
            // in the requirement list.
            if ( !equipLocalCheckType( clickedUnit.element_type, eqpt.requirement.element_type ) ){
                showMessage(false, "different_element");
                return false;
            }
        }

        // 装備条件が足りなかったら終わり
        if ( !equipLocalCheckLv( memberMe.item.member_level, eqpt.getLevelRequirement() ) ){
            // The level compared is memberMe.item.member_level, not a unit level; for example, 9
            // against a requirement of 10 fails.
            showMessage(false, "not_enough_member_level");
            return false;
        }

        return true;
    }

    /// <summary>
    /// An empty list means no restriction and returns true, a null list returns false, and
    /// otherwise the result is true only on a match; for example, myType 2 against [1,3] gives
    /// false and against [] gives true.
    /// </summary>
    private bool equipLocalCheckType( int myType, System.Collections.Generic.List<int> eqptType )
    {
        bool result = false;

        if ( eqptType != null && eqptType.Count == 0 ){
            return true;
        }

        if ( eqptType != null ){
            for ( int i = 0; i < eqptType.Count; ++i ){
                if ( myType == eqptType[i] ){
                    result = true;
                    break;
                }
            }
        }

        return result;
    }

    private bool equipLocalCheckLv( int myLv, int eqptLv )
    {
        // Inclusive, so a level equal to the requirement passes, e.g. 10 >= 10.
        if ( myLv >= eqptLv ) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 装備品交換ボタンクリック
    /// </summary>
    void msgChangeEqptWeapon(Message msg)
    {
        // The record is fetched before the check so the swap coroutine knows member_unit_id, the
        // unit now holding the item.
        DataMemberEqptAll.MemberEqptBase memberEqpt = CommData.memberEqptAll.getEqpt(msg.MessageValue);
        if ( equipLocalCheckAvailable( msg.MessageValue ) ){
            StartCoroutine( SwapWeapon( memberEqpt ) );
        }
    }

    /// <summary>
    /// 装備品交換ボタンクリック
    /// </summary>
    void msgChangeEqptArmor(Message msg)
    {
        DataMemberEqptAll.MemberEqptBase memberEqpt = CommData.memberEqptAll.getEqpt(msg.MessageValue);
        if ( equipLocalCheckAvailable( msg.MessageValue ) ){
            StartCoroutine( SwapArmor( memberEqpt ) );
        }
    }

    /// <summary>
    /// 装備品交換ボタンクリック
    /// </summary>
    void msgChangeEqptAccessory(Message msg)
    {
        DataMemberEqptAll.MemberEqptBase memberEqpt = CommData.memberEqptAll.getEqpt(msg.MessageValue);
        if ( equipLocalCheckAvailable( msg.MessageValue ) ){
            StartCoroutine( SwapAccessory( memberEqpt ) );
        }
    }

    /// <summary>
    /// ユニットの武器と交換
    /// </summary>
    protected virtual IEnumerator SwapWeapon( DataMemberEqptAll.MemberEqptBase memberEqpt )
    {
        // 各ユニットを装備
        yield return StartCoroutine(requestEquipWeapon( memberEqpt.member_unit_id, "0" ));
        // wwwMemberEquip is read after the first request finishes, so it holds that request's
        // result; if it failed, the item is not put on the selected unit.
        if(wwwMemberEquip.success == true)
        {
            // The second request puts the item on selectedMemberUnitId by its member_equipment_id.
            yield return StartCoroutine(requestEquipWeapon( selectedMemberUnitId, memberEqpt.member_equipment_id ));
        }
    }

    /// <summary>
    /// ユニットの防具と交換
    /// </summary>
    protected virtual IEnumerator SwapArmor( DataMemberEqptAll.MemberEqptBase memberEqpt )
    {
        // 各ユニットを装備
        yield return StartCoroutine(requestEquipArmor( memberEqpt.member_unit_id, "0" ));
        // Same two-step order as the weapon swap, for the armor slot.
        if(wwwMemberEquip.success == true)
        {
            yield return StartCoroutine(requestEquipArmor( selectedMemberUnitId, memberEqpt.member_equipment_id ));
        }
    }

    /// <summary>
    /// ユニットのアクセと交換
    /// </summary>
    protected virtual IEnumerator SwapAccessory( DataMemberEqptAll.MemberEqptBase memberEqpt )
    {
        // 各ユニットを装備
        yield return StartCoroutine(requestEquipAccessory( memberEqpt.member_unit_id, "0" ));
        // Same two-step order as the weapon swap, for the accessory slot.
        if(wwwMemberEquip.success == true)
        {
            yield return StartCoroutine(requestEquipAccessory( selectedMemberUnitId, memberEqpt.member_equipment_id ));
        }
    }
}
