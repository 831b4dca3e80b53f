/*
 * Sprite variant that converts the integer field value to a sprite name through
 * DataElement.getSpriteName before display.
 */
using UnityEngine;

public class UnitElementTypeSprite : UnitDataItemSprite {

    protected override void SetUsingFieldValue(ObjectMessage objMsg)
    {
        base.SetUsingFieldValue(objMsg);
        fieldValue = DataElement.getSpriteName((int)fieldValue);
    }
}
