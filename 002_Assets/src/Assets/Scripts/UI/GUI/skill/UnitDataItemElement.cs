/*
 * Shows an element icon by setting the UISprite name to "element_" plus the field value, so 2
 * gives "element_2"; null leaves it unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UnitDataItemElement : DataItemGUIBase {
	private UISprite uiSprite;
	// Use this for initialization
	void Start()
	{
		uiSprite = GetComponent<UISprite>();
	}
	
	protected override void SetGUI(ObjectMessage objMsg)
	{
		SetUsingFieldValue(objMsg);
		if(fieldValue != null)
		{
			uiSprite.spriteName = "element_" + fieldValue.ToString();
		}
	}
}
