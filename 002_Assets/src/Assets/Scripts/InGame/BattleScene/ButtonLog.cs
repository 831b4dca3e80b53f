/*
 * Toggles the battle log display on each click.
 */
using UnityEngine;

public class ButtonLog : MonoBehaviour
{
	bool isDisplayed = false;

	void OnClick()
	{
		var display = isDisplayed ? false : true;
		LogController.Display(display); 

		isDisplayed = display;
	}
}
