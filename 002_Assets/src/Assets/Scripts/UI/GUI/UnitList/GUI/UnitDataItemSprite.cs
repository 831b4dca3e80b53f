/*
 * Sets the attached UISprite's sprite name to the text of the reflected field value; a null value
 * leaves the current sprite unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UnitDataItemSprite : DataItemGUIBase {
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
			uiSprite.spriteName = fieldValue.ToString();
		}
	}
	
	
}
