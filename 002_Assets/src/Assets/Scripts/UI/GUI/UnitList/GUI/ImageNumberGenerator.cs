using UnityEngine;

public class ImageNumberGenerator : MonoBehaviour 
{
	public Sprite[] numberSprites = new Sprite[10];
	public float spacing = 13f;
	
	public void generate(string num)
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(false);
			Destroy(child.gameObject);
		}
		
		for(int i = 0; i < num.Length; i++)
		{
			int digit = num[i] - '0';
			if(digit < 0 || digit > 9)
			{
				continue;
			}
			
			GameObject numObject = new GameObject(i.ToString("D2"));
			numObject.layer = gameObject.layer;
			numObject.transform.parent = transform;
			numObject.transform.localScale = Vector3.one;
			numObject.transform.localPosition = new Vector3(i * spacing, 0f, 0f);
			
			SpriteRenderer numRenderer = numObject.AddComponent<SpriteRenderer>();
			numRenderer.sprite = numberSprites[digit];
		}
	}
}
