/*
 * Summon line-up variant of the unit detail: binds author and title labels under TextDetail and
 * listens on UnitList.SummonLineUp.
 */
using UnityEngine;

public class SummonLineUpProcess : CProcess,IProcess {
    public override void InitReference(Transform root) {
        base.InitReference(root);

        authorTxt = root.Find("TextDetail/Attribute/Text Attribute/Right Status/Author").GetComponent<UILabel>();
        titleTxt = root.Find("TextDetail/Attribute/Text Attribute/Right Status/Title Name").GetComponent<UILabel>();
    }
    public string MessageString {
        get { return "UnitList.SummonLineUp"; }
    }
}
