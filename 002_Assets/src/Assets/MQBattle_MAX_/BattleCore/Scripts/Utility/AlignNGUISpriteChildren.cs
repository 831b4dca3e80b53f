using UnityEngine; 

public class AlignNGUISpriteChildren : MonoBehaviour 
{
	public float spacing = 0f;
	
	public void DoAlign()
	{
		float totalWidth = 0f;
		int count = 0;
		foreach(Transform child in transform)
		{
			UISprite sprite = child.GetComponent<UISprite>();
			if(!child.gameObject.activeSelf || sprite == null)
			{
				continue;
			}
			totalWidth += sprite.width;
			count++;
		}
		if(count == 0)
		{
			return;
		}
		totalWidth += spacing * (count - 1);
		
		float x = -totalWidth / 2f;
		foreach(Transform child in transform)
		{
			UISprite sprite = child.GetComponent<UISprite>();
			if(!child.gameObject.activeSelf || sprite == null)
			{
				continue;
			}
			Vector3 pos = child.localPosition;
			pos.x = x + sprite.width / 2f;
			child.localPosition = pos;
			x += sprite.width + spacing;
		}
	}
}
