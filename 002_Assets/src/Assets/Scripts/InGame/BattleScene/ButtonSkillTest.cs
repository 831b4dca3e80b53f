/*
 * Each click toggles skill-test mode and the tester view together.
 */
using UnityEngine;

public class ButtonSkillTest : MonoBehaviour
{
	bool isDisplayed = false;
	public GameObject skillTesterView;
	
	void OnClick()
	{
		var display = isDisplayed ? false : true;
		VELNELIX.GAME.isSkillTestMode = display;
		skillTesterView.SetActive(display);
		isDisplayed = display;
	}
}
