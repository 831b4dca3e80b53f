/*
 * Shows the remaining time of a countdown on a UILabel as hours:minutes, refreshing once per
 * second from the moment Start runs.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UILabel))]
public class VELNELIXCountDown : MonoBehaviour
{

	public enum CountDownStatus
	{
		Idle, Running,Timeouot
		}
		private VELNELIXCountDown.CountDownStatus _status;
		public float time;
		public GameObject UICountDown;
		private float startTime;
		private UILabel uiLabel;

		public VELNELIXCountDown.CountDownStatus status {
				get {
						return this._status;
				}
		}

		void Start ()
		{		
				this._status = VELNELIXCountDown.CountDownStatus.Idle;
				uiLabel = GetComponent<UILabel> ();
				startTime = Time.time;
				StartCoroutine(this.countDown ());
		}
		
		/// <summary>
		/// Each call computes time left from startTime, so a value changed through setCountDown
		/// shows on the next tick. The coroutine starts a fresh copy of itself after one second and
		/// stops once the time left is no longer positive.
		/// </summary>
		private IEnumerator countDown ()
		{
				float elapsedTime = Time.time - startTime;
				float timeLeft = this.time - elapsedTime;
				this.uiLabel.text = this.timeFormatter (timeLeft);
				if (timeLeft > 0f) {
						yield return new WaitForSeconds (1f);
						this.StartCoroutine (this.countDown ());
				} 
		}
		
		private string timeFormatter (float secs)
		{
				// Seconds are rounded up before formatting. For example, 3725.2 s becomes 3726 s,
				// then 62 minutes, which is 1 hour and 2 minutes, shown as "01:02". Seconds are
				// not displayed.
				int totalSecs = Mathf.CeilToInt (secs);
				int totalMinutes = totalSecs / 60;
				int minutesLeft = (totalMinutes % 60);
				int hours = totalMinutes / 60;
				return string.Format ("{0:00}:{1:00}", hours, minutesLeft);
		}

		public void setCountDown(float t)
		{
			time = t;
		}

}
