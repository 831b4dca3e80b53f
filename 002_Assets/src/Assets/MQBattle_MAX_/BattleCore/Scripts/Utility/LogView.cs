/*
 * Draws the log text in a fixed rectangle through immediate-mode GUI whenever displayLog is set.
 */
using UnityEngine; 

[ExecuteInEditMode] // because it uses OnGUI
public class LogView : MonoBehaviour 
{
	public Rect rect;
	public bool displayLog = false;
	public bool pauseWhenLogDisplayed = false;

	public string log = string.Empty;
	
	private void OnGUI ()
	{
		if(!displayLog)
		{
			return;
		}
		
		GUI.TextArea(rect, log);
	}
}
