/*
 * Coroutine task that waits waitSecond seconds of scaled game time, then sets isComplete.
 */
using System.Collections;
using UnityEngine;

public class CountDownTask : Task
{

	public float waitSecond = 1f;
	
	public override IEnumerator execute ()
	{	
		yield return new WaitForSeconds (waitSecond);	
		
		isComplete = true;
		yield break;
	}
	
}
