/*
 * Base class for unit-list filter buttons; each subclass fills filterCondition before calling
 * base.OnAwake. A click sends the filter, sends enable messages to the filter and sort buttons,
 * and then disables this button, so the button of the active filter stays disabled. At awake, the
 * button whose condition is element_type ALL starts disabled.
 */
using UnityEngine;

public class BtnUnitListFilter : DefaultEnableButton {
    protected FilterCondition filterCondition;
    private string filterField;
    private string filterValue;
      
    protected override void OnAwake() {
		base.OnAwake();
		Messenger.RegisterListener(new Listener("UnitList.SetFilterButtonEnable", gameObject, "setButtonEnableFromMessage"));
        
        // 初期値の設定
        if (filterField == null) {
            filterField = "element_type";
            filterValue = "ALL";
        }
        
        // filterCondition must already be set by the subclass here.
        if (filterField == filterCondition.field && filterValue == filterCondition.value) {
            setButtonEnable(false);
        }
    }
    
    private void OnDestroy() {
        Messenger.RemoveListener("UnitList.SetFilterButtonEnable", gameObject);
    }
    
    private void OnClick () {
        Messenger.SendToListeners(new ObjectMessage("UnitList.Filter", filterCondition));
        Messenger.SendToListeners(new Message("UnitList.SetFilterButtonEnable", "true"));
        Messenger.SendToListeners(new Message("UnitList.SetSortButtonEnable", "true"));
        saveFilterStatus();
    }
    
    private void saveFilterStatus() {
        filterField = filterCondition.field;
        filterValue = filterCondition.value;
        
        setButtonEnable(false);
    }
}
