using UnityEngine;

public class UISpriteNumberGenerator : MonoBehaviour {
	public UIAtlas atlas;
	public string spriteNamePrefix = "number_";
	public int spacing = 0;
	public int depth = 10;
	
	public void generate(string num) {
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
			Destroy(child.gameObject);
		}
		
		int x = 0;
		for (int i = 0; i < num.Length; i++) {
			GameObject numObject = new GameObject(i.ToString("D2"));
			numObject.layer = gameObject.layer;
			numObject.transform.parent = transform;
			numObject.transform.localScale = Vector3.one;
			
			UISprite numSprite = numObject.AddComponent<UISprite>();
			numSprite.atlas = atlas;
			numSprite.spriteName = spriteNamePrefix + num[i];
			numSprite.depth = depth;
			numSprite.pivot = UIWidget.Pivot.Left;
			numSprite.MakePixelPerfect();
			
			numObject.transform.localPosition = new Vector3(x, 0f, 0f);
			x += numSprite.width + spacing;
		}
	}
}
