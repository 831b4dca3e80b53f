/*
 * Makes a Sprite from a bundle texture, centered and using pixelToUnits, and sets the scale of
 * spriteTrans from size and then from scale.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// load texture from BundleFile and attach to newGameObject.SpriteRenderer.
/// </summary>
public class SpriteBundleLoader : TextureBundleLoader {
	
	[HideInInspector]
	public Sprite sprite;
	
	public Transform spriteTrans;
	
	//2Dの時に直接代入するサイズ算出用
	public Vector2 size = Vector2.zero;
	
	//2Dの時に直接代入する係数
	public Vector2 scale = Vector2.one;
	
	public float pixelToUnits = 1;
	
	void Start(){
		// An unset spriteTrans defaults to this object's own transform.
		if(spriteTrans == null){
			spriteTrans = transform;	
		}
	}
	
	protected IEnumerator LoadSprite(string assetName) {
		if (bundle == null) yield break;
		// LoadTexture runs synchronously, so this coroutine finishes without yielding.
		LoadTexture(assetName);
		
		if (texture != null)
			sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), pixelToUnits);
		
		//2Dの大きさを変更
		if(size != Vector2.zero){
			spriteTrans.localScale = new Vector3(size.x,size.y,1);
		}
		
		// Multiplies whatever scale results from the step above: size (2,3) with scale (0.5,2)
		// gives (1,6,1).
		if(scale != Vector2.one){
			spriteTrans.localScale = new Vector3(spriteTrans.localScale.x * scale.x, spriteTrans.localScale.y * scale.y, 1);
		}
		
		if(sprite != null){
			sprite.name = assetName;
		}
		else	Debug.LogWarning("Can not load asset: " + assetName);
	}
}
