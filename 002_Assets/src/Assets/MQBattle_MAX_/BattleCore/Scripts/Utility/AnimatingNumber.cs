using UnityEngine; 
using System.Collections;

public abstract class AnimatingNumber : MonoBehaviour 
{
	public float countDuration = 0.3f;
	public float displayDuration = 1f;
	
	protected abstract void UpdateNumberText(int num);
	
	public abstract void EnableComponent(bool enable);
	
	public IEnumerator SetAnimatingNumbers(int[] numbers)
	{
		EnableComponent(true);
		int current = 0;
		foreach(int target in numbers)
		{
			float elapsed = 0f;
			while(elapsed < countDuration)
			{
				elapsed += Time.deltaTime;
				UpdateNumberText(Mathf.RoundToInt(Mathf.Lerp(current, target, elapsed / countDuration)));
				yield return null;
			}
			current = target;
			UpdateNumberText(current);
		}
		yield return new WaitForSeconds(displayDuration);
		EnableComponent(false);
	}
}
