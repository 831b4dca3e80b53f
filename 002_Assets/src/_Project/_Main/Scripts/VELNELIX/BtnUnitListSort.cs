/*
 * Sort button whose field is saved in PlayerPrefs under the DefaultSortField key. At awake it
 * stores member_unit_id if nothing was ever saved, and disables itself if its sortField matches
 * the saved one. A click sends the sort request, re-enables the sort buttons, hides the sort panel
 * and tells the toggle button it is hidden; it then saves its field and disables itself.
 */
using UnityEngine;



public class BtnUnitListSort : DefaultEnableButton {
    public const string DefaultSortField = "DefaultSortField";
    
    public string sortField = "member_unit_id";
    
    protected override void OnAwake() {
		base.OnAwake();
		Messenger.RegisterListener(new Listener("UnitList.SetSortButtonEnable", gameObject, "setButtonEnableFromMessage"));
		
        if (!PlayerPrefs.HasKey(DefaultSortField)) {
            PlayerPrefs.SetString(DefaultSortField, "member_unit_id");  // 一度もソートをしていなければ強化順の初期値をセットする
        }
            
        // 現在のソートフィールドと、ボタンに割り当てているソートフィールドが一致していれば、ボタンを無効にする
        if (PlayerPrefs.GetString(DefaultSortField) == sortField) {
            setButtonEnable(false);
        }
    }
    private void OnDestroy() {
        Messenger.RemoveListener("UnitList.SetSortButtonEnable", gameObject);
    }
    
    private void OnClick () {
        Messenger.SendToListeners(new Message("UnitList.Sort", sortField));
        Messenger.SendToListeners(new Message("UnitList.SetSortButtonEnable", "true"));
        Messenger.SendToListeners(new Message("UnitList.DisplaySortPanel", "false"));
        Messenger.SendToListeners(new Message("UnitList.SetSortPanelDisplayStatus", "false"));

        saveSortStatus();
    }
    
    private void saveSortStatus() {
        // 次回画面表示時にソート状態を復帰させるためPrefsで保存する
        PlayerPrefs.SetString(DefaultSortField, sortField);
        
        setButtonEnable(false);
    }
}
