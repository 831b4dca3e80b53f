/*
 * Shows a current/max value pair on a label, with the current value in red unless both values are
 * equal, in which case the inherited max format is used.
 */
using UnityEngine;

public class powerUpLevelUpLabelHandler : UnitDataItemLabelCurMaxFormattedHandler
{
    public bool isLevelUp;

    protected override void SetGUI(ObjectMessage objMsg)
    {
        normalFormattedStr = "[FF0000]{0}[-]/{1}";

        SetUsingFieldValue(objMsg);
        SetMaxValueField(objMsg);

        if(uiLabel == null)
        {
            Debug.LogError( "UILable is not found on " + gameObject.name + ", parent: " + transform.parent.name );
            return;
        }
        // Cleared first so the label stays blank when either value is missing.
        uiLabel.text = string.Empty;

        if (fieldValue != null && maxValueField != null)
        {
            string txtFormatted = normalFormattedStr;
            // Compared as ints, so a current value of 5 with a max of 5 switches to
            // maxFormattedStr.
            if ((int)fieldValue == (int)maxValueField)
            {
                txtFormatted = maxFormattedStr;
            }
            string text = string.Format(txtFormatted, fieldValue.ToString(), maxValueField.ToString());
            uiLabel.text = text;
        }
    }
}
