using UnityEngine;
using System.Collections;

public class ButtonSupporterHandler : MessageBehaviour {
    public string memberID;
    private bool isTriggeredDisplayProfile = false;

    /// <summary>
    /// Long press: holding for 0.6 s opens the supporter detail. Releasing earlier, or dragging 1
    /// or more on either axis, cancels it.
    /// </summary>
    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            isTriggeredDisplayProfile = false;
            StartCoroutine("displayUnitDetail");
        }
        else
        {
            // Once the detail has been triggered, release leaves the coroutine running to finish
            // its messages.
            if (!isTriggeredDisplayProfile)
            {
                StopCoroutine("displayUnitDetail");
            }
        }
    }

    private void OnDrag(Vector2 delta) {
        // Note: "ScrollView Decelarate Speed"  was dramatically changed.
        //       In "while drag" delta = 0  and "If not Drag" delta = 0.2or3
        
        if ( (Mathf.Abs(delta.y) >= 1f) || (Mathf.Abs(delta.x) >= 1f) )
        {
            StopCoroutine("displayUnitDetail");
        }
    }

    private IEnumerator displayUnitDetail()
    {
        yield return new WaitForSeconds(0.6f);
        isTriggeredDisplayProfile = true;
        // memberID must be a key in the supporter cache, or the indexer throws.
        DataUnitList.DataUnitItem dataItem = Velnelix.ServerAccess.APISupporters.CachedSupporterData[memberID];

        // UnitDetailController.Awake is called asynchronously, so Editor is shown first.
        Messenger.SendToListeners(new ObjectMessage("UnitList.Selected", dataItem));
        // Editor is closed in UnitSelectMenu.
        Messenger.SendToListeners(new Message("UnitList.DisplayProfile", "true"));
        // Program can click close/next/prev button only after change display flag to active.
        Messenger.SendToListeners(new Message("UnitList.DetailProtectHide", "true"));

        dataItem.CalculateTotalEquipmentValue(true);

        //ユニットリストと同じように表示
        Messenger.SendToListeners(new ObjectMessage("UnitList.SetEqptAddValue", dataItem));
    }
}
