/*
 * Static front for a single on-screen log, found by the "Log View" tag in Awake, that appends,
 * replaces or clears its text and shows or hides it.
 */
using UnityEngine; 

public class LogController : MonoBehaviour 
{
	public static LogView logView;
	
	private void Awake()
	{
		logView = GameObject.FindWithTag("Log View").GetComponent<LogView>();
	}
	
	public static void Display(bool display)
	{
		logView.displayLog = display;
		// When pausing is enabled, showing the log sets the time scale to 0 and hiding it restores
		// 1.
		if(logView.pauseWhenLogDisplayed && logView.displayLog) 
		{
			Time.timeScale = 0;
		}
		
		if(logView.pauseWhenLogDisplayed && !logView.displayLog) 
		{
			Time.timeScale = 1;
		}
	}
	
	public static void AddLog(string log)
	{
		if(logView != null)
		{
			// Each entry is separated from the previous one by a blank line.
			logView.log += "\n\n" + log; // don't remove \n
		}
	}
	
	public static void SetLog(string log)
	{
		if(logView != null)
		{
			logView.log = log;
		}
	}
	
	public static void CleanLog()
	{
		if(logView != null)
		{
			logView.log = string.Empty;
		}
	}

}
