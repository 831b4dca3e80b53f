/*
 * Times named sections using Unity's realtimeSinceStartup. StopwatchManager keeps one shared list
 * of Stopwatch objects. StartStopwatch creates a watch on the first use of a name and restarts it
 * afterwards. StopStopwatch returns the seconds since that watch last started, optionally logging
 * them.
 */
using System.Collections.Generic;
using System.Diagnostics;

public class Stopwatch 
{
	protected string _name = string.Empty;

	public string name { 
		get { return _name; }
		protected set { _name = value; }
	}

	protected float startTime;
	protected float stopTime;

	public Stopwatch(string name) {
		this.name = name;
	}

	public void Start()
	{
		startTime = UnityEngine.Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Stopが呼ばれるまで
	/// </summary>
	/// <returns>Elapse time.</returns>
	public float Stop()
	{
		stopTime = UnityEngine.Time.realtimeSinceStartup;
		// Gives elapsed seconds since the last Start. If Start was never called, startTime is 0
		// and the result is the time since startup.
		return stopTime - startTime;
	}
}

public class StopwatchManager
{
	protected List<Stopwatch> listStopwatch = new List<Stopwatch>();

	/// <summary>
	/// Initializes a new instance of the <see cref="StopwatchManager"/> class.
	/// </summary>
	protected StopwatchManager() {} /* use as Singleton */

	protected static readonly StopwatchManager instance = new StopwatchManager();

	public static void StartStopwatch(string name) 
	{
		Stopwatch s = instance.GetStopwatch(name);
		if(s == null) {
			s = instance.AddStopwatch(name);
		}
		if(s != null) {
			s.Start();
		}
	}

	public static float StopStopwatch(string name, bool log=false, string extraLog="") {

		// An unknown name returns 0 without creating a watch. With log set, the time prints to six
		// decimals, e.g. 0.012345.
		float elapse = 0f;

		Stopwatch s = instance.GetStopwatch(name);
		if(s != null) {
			elapse = s.Stop ();
		}
		if(log) {
			UnityEngine.Debug.Log (string.Format("Stopwatch. log={2}. name={0}. time={1}.", 
			                                     name, elapse.ToString("n6"), extraLog));
		}
		return elapse;
	}

	protected Stopwatch GetStopwatch(string name)
	{
		foreach(Stopwatch s in listStopwatch) {
			if(s.name == name) {
				return s;
			}
		}
		return null;
	}

	protected Stopwatch AddStopwatch(string name)
	{
		Stopwatch s = new Stopwatch(name);
		listStopwatch.Add(s);
		return s;
	}
}
