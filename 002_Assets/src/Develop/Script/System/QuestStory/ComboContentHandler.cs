/*
 * Fills one combo row with its name and description, and shows an element icon for each non-empty
 * slot in the combo's element condition list.
 */
using System.Collections.Generic;

using UnityEngine;

public class ComboContentHandler : MonoBehaviour {
    public UILabel comboName;
    public UILabel comboDescription;
    public Transform rootElementIcon;

    public void setContent(Velnelix.ServerResponse.DataQuestStory.Combo combo) {
        comboName.text = combo.name;
        comboDescription.text = combo.description;

        generateComboIcon(combo.element_condition);
    }
    private void generateComboIcon(List<string> comboCondition) {
        // Condition i maps to the child named i under rootElementIcon. For ["X", "", "Y"], only
        // children "0" and "2" are filled. Slots with a missing child are skipped, and an icon is
        // enabled only when its sprite loads from Resources.
        for (int i = 0; i < comboCondition.Count; i++) {
            if (comboCondition[i] == string.Empty)
                continue;
            Transform findObj = rootElementIcon.Find(i.ToString());
            if (findObj == null)
                continue;
            UITexture uiTexture = findObj.GetComponent<UITexture>();
            Sprite sprite = Resources.Load(Constants.ResourcePath.Unit + "ico_element_" + comboCondition[i], typeof(Sprite)) as Sprite;
            if (sprite != null) {
                uiTexture.mainTexture = sprite.texture;
                uiTexture.enabled = true;
            }
        }
    }

}
