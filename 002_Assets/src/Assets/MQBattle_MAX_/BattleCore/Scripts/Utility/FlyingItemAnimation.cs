/*
 * Moves the object along a circular arc from a start to a goal position over journeyDuration
 * seconds after Launch, then optionally destroys it. SetupFlyingItem must run before Launch, and
 * the bend comes from radian, which is read once in Start.
 */
using UnityEngine; 

namespace Pelsaza.Battle
{
	public class FlyingItemAnimation : MonoBehaviour 
	{
		
		private float _radian;
		
		[Range(0f, 1f)]
		public float radian;
		
		public float journeyDuration = 1.0f; 
		
		private Vector3 startPosition;
		private Vector3 goalPosition;
		private Transform mTrans;
		private float startTime;
		
		public bool autoDestroy = true;
	
		private int leftOrRight;
		
		private bool launch = false;
	
		
		private void Start()
		{
			mTrans = transform;
			// A radian of 1 gives an offset of 0, putting the pivot at the midpoint; a radian of
			// 0.25 gives 0.75.
			_radian = 1f - radian;
		}
		
		public void SetupFlyingItem(Vector3 startPos, Vector3 goalPos)
		{
		
			startPosition = startPos;
			goalPosition = goalPos;
			
			leftOrRight = startPosition.x - goalPosition.x > 0 ? 1 : -1;
		
		}
		
		public void Launch()
		{
			launch = true;
			startTime = Time.time;	
		}
		
		private void Update()
		{
			if(!launch)
			{
				return;
			}
			
			float fracComplete = (Time.time - startTime) / journeyDuration;
			
			Vector3 centerPosition = (startPosition + goalPosition) * 0.5f;
			// The pivot moves away from the start along x. With start x 2 and goal x 0,
			// leftOrRight is 1, and with _radian 0.75 the pivot x is 1 minus 0.75, which is 0.25.
			centerPosition -= new Vector3(_radian * leftOrRight, 0, 0);
			Vector3 relStartPos = startPosition - centerPosition;
			Vector3 relGoalPos = goalPosition - centerPosition;
			
			// Slerp works on the offsets from the pivot and clamps the fraction, so the object
			// stops at the goal.
			mTrans.position = Vector3.Slerp(relStartPos, relGoalPos, fracComplete);
			mTrans.position += centerPosition;
			
			if(fracComplete >= 1)
			{
				launch = false;
				if(autoDestroy)
				{
					Object.Destroy(gameObject);
				}
			}
		}
	}
}
