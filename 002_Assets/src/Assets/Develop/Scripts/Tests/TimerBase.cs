/*
 * Frame-driven countdown component: StartTimer or the static Begin arms it with a duration, Update
 * advances elapsed time through the overridable OnUpdate and UpdateTimer, and StopTimer ends it
 * and raises OnTimeUp. Pausing is handled by subtracting each paused frame's time on the following
 * frame, so paused time is not counted.
 */
using UnityEngine;

using Velnelix;

public class TimerBase : MonoBehaviour
{
	public delegate void TimerEventHandler();
	
	public TimerBase.TimerEventHandler OnTimeUp;
	public TimerEventHandler OnTimerStart;
	public TimerEventHandler OnTimerTicking;
	public bool autoDisable = false;
	
	public bool isPause = false;
	private float pauseTime = 0.0f;

	private float _passthroughSecond = 0.0f;
	public float passthroughSecond { get { return _passthroughSecond; } }
	
	private bool ticking = false;
	private float duration = 0.0f;
	private float startTime = 0.0f;

    protected virtual void OnUpdate()
    {
        UpdateTimer();
    }

    protected virtual void UpdateTimer()
	{
		if(!ticking)
			return;

        // Removes the delta added on the previous paused frame; paused at 2.0 with 0.1s frames,
        // startTime goes 2.0 to 2.1, back to 2.0 then 2.1 again, so elapsed time does not grow
        // until unpaused.
        startTime -= pauseTime;

        if (pauseTime > 0f)
        {
            pauseTime = 0f;
        }

        startTime += Time.deltaTime;

        _passthroughSecond = startTime;

		if(isPause)
		{
			pauseTime += Time.deltaTime;
			return;
		}
			
		
		
		
		if(this.OnTimerTicking != null)
			this.OnTimerTicking();
		
		// Checked after OnTimerTicking, so the final frame still ticks; the result is floored,
		// e.g. 3.02 becomes 3.
		if(passthroughSecond >= duration)
		{
			_passthroughSecond = Mathf.Floor(_passthroughSecond);
			this.StopTimer();
			if(autoDisable)
				this.enabled = false;
		}
		
		
	}
	
	public void StartTimer(float time)
	{
		duration = time;
		startTime = 0.0f;
		ticking = true;
        pauseTime = 0f;
		
		if(this.OnTimerStart != null)
			this.OnTimerStart();
	}
	
	public void StopTimer(bool ignoreTimeUpEvent = false)
	{

		ticking = false;

		if(ignoreTimeUpEvent)
			this.OnTimeUp = null;
			
		if(this.OnTimeUp != null)
			this.OnTimeUp();
	}
	
	
	
	public static TimerBase Begin(GameObject targetGameObj , float time, TimerEventHandler onTimeUp)
	{
		TimerBase timer = targetGameObj.GetComponent<TimerBase>();
		
		if( timer == null)
		{
			timer = targetGameObj.AddComponent<TimerBase>();
		}
		
		timer.OnTimeUp = onTimeUp;
		
		timer.StartTimer(time);
		return timer;
	}

    public void Pause(bool p)
    {
        if (p) pauseTime = 0.0f;

        isPause = p;
    }

	// Update is called once per frame
	void Update () 
	{
        OnUpdate();
	}

}
