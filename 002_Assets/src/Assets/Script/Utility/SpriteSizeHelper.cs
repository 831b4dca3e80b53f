using UnityEngine;

/// <summary>
/// Sprite Size helper. parent scale rate, final width & height.
/// 
/// This class is used to set the final height and width to a sprite,
/// no matter what the initial state of the localScale is.
/// </summary>
[ExecuteInEditMode][RequireComponent (typeof(SpriteRenderer))]
public class SpriteSizeHelper : MonoBehaviour {
	
	public float finalWidth;
	public float finalHeight;
	
	SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start () {
		spriteRenderer= GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// With ExecuteInEditMode this also runs in the editor, so edits to the final size show
		// immediately.
		updateScale();
	}
	
	void updateScale() {
		if (spriteRenderer != null && spriteRenderer.sprite != null) {
			int widthPixels = (int)spriteRenderer.sprite.rect.width;
			int heightPixels = (int)spriteRenderer.sprite.rect.height;
			
			Vector3 newScale = transform.localScale;
			// Uses a fixed 100 pixels per unit. Example: finalWidth 2 with a 200 px sprite gives 2
			// / 200 * 100 = 1. The 0.001 floor keeps the scale nonzero for zero or negative sizes.
			newScale.x = Mathf.Max(0.001f, finalWidth  / widthPixels * 100);
			newScale.y = Mathf.Max(0.001f, finalHeight / heightPixels * 100);
			
			transform.localScale = newScale;	
		}
	}
}
