using UnityEngine;
using System.Collections.Generic;

public class ZeldaHPGenerator : MonoBehaviour 
{
	public UIAtlas atlas;
	public string fullSpriteName;
	public string emptySpriteName;
	public int spacing = 30;
	public int depth = 10;
	public int maxHP;
	
	private List<UISprite> hpSprites = new List<UISprite>();
	private int hp;
	
	public void SetMaxHP(int value)
	{
		maxHP = value;
		SetHP(hp);
	}
	
	public void SetHP(int value)
	{
		hp = value;
		while(hpSprites.Count < maxHP)
		{
			GameObject hpObject = new GameObject(hpSprites.Count.ToString("D2"));
			hpObject.layer = gameObject.layer;
			hpObject.transform.parent = transform;
			hpObject.transform.localScale = Vector3.one;
			hpObject.transform.localPosition = new Vector3(hpSprites.Count * spacing, 0f, 0f);
			
			UISprite hpSprite = hpObject.AddComponent<UISprite>();
			hpSprite.atlas = atlas;
			hpSprite.depth = depth;
			hpSprites.Add(hpSprite);
		}
		
		for(int i = 0; i < hpSprites.Count; i++)
		{
			UISprite hpSprite = hpSprites[i];
			hpSprite.gameObject.SetActive(i < maxHP);
			hpSprite.spriteName = i < hp ? fullSpriteName : emptySpriteName;
			hpSprite.MakePixelPerfect();
		}
	}
}
