/*
 * Rebuilds a grid of combo rows each time "QuestStory.GenerateComboList" arrives. It destroys the
 * current rows, instantiates one prefab per combo, and fills each through ComboContentHandler. It
 * waits until the end of the frame before calling UIGrid.Reposition.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ComboListHandler : MonoBehaviour {
    public UIGrid uiGrid;
    public GameObject comboListPrefab;

    Transform rootList;

    void Awake () {
        MessageManager.Instance.RegisterListener(new Listener("QuestStory.GenerateComboList", gameObject, "generateComboList"));
        rootList = uiGrid.transform;
    }

    void generateComboList(ObjectMessage objMsg) {
        // The payload must be a List of Combo, otherwise the cast throws.
        List<Velnelix.ServerResponse.DataQuestStory.Combo> comboList = (List<Velnelix.ServerResponse.DataQuestStory.Combo>)objMsg.obj;
        cleanList();
        StartCoroutine(generate(comboList));
    }

    void cleanList() {
        foreach (Transform child in rootList) {
            Destroy(child.gameObject);
        }
    }

    IEnumerator generate(List<Velnelix.ServerResponse.DataQuestStory.Combo> comboList) {
        foreach (Velnelix.ServerResponse.DataQuestStory.Combo dataCombo in comboList) {
            GameObject combo = Instantiate(comboListPrefab) as GameObject;
            ComboContentHandler comboContentHandler = combo.GetComponent<ComboContentHandler>();
            comboContentHandler.setContent(dataCombo);

            // Each row is filled before it is parented, then reset to zero position and unit scale
            // so the grid decides its placement.
            combo.transform.parent = rootList;
            combo.transform.localPosition = Vector3.zero;
            combo.transform.localScale = Vector3.one;
        }

        // Destroy only completes after the current update, so waiting until the end of the frame
        // lets Reposition see the new rows without the old ones.
        yield return new WaitForEndOfFrame();

        uiGrid.Reposition();
    }
}
