/*
 * Renders a number string as a row of NGUI sprites, one child per character named by its two-digit
 * index, then has the arranger align them.
 */
using UnityEngine; 

public class NGUISpriteNumberGenerator : MonoBehaviour 
{
	public UIAtlas atlas;
	public AlignNGUISpriteChildren arranger;
	
	public void Generate(string num)
	{
		CleanNumbers();
		
		for(int i = 0; i < num.Length; i++)
		{
			string strNum = num[i].ToString();
			
			GameObject numObject = new GameObject(i.ToString("D2"));
			numObject.layer = gameObject.layer;
			numObject.transform.parent = transform;
			numObject.transform.localScale = Vector3.one;
			numObject.transform.localPosition = Vector3.zero;
			
			UISprite numSprite = numObject.AddComponent<UISprite>();
			numSprite.atlas = atlas;
			// Each character picks its sprite by name, so "12" uses number_g1 then number_g2.
			numSprite.spriteName = "number_g" + strNum;
			numSprite.depth = 16;
			numSprite.pivot = UIWidget.Pivot.Bottom;
			numSprite.MakePixelPerfect();
		}
		
		arranger.DoAlign();
	}
	
	private void CleanNumbers()
	{
		foreach(Transform child in transform)
		{
			// Destroy takes effect only at the end of the frame, so old digits are deactivated
			// first to keep them from showing alongside the new ones.
			child.gameObject.SetActive(false);
			Destroy(child.gameObject);
		}
	}
}
