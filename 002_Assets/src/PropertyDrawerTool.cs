/*
 * Builds a 16x16 frame texture the first time it is needed and shares it through a static
 * property.
 */
using UnityEngine;
using Debug = VelnelixDebug; //通常クラスDebugを差異変更し、Debug.Logをメソッドジャンプを可能にする

public class PropertyDrawerTool {
	
	private static Texture2D _frameTex;
	public static Texture2D frameTex {
		get {
			if(_frameTex == null) {
				_frameTex = CreateFrameTex(new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0.5f, 0.5f));
			}
			
			return _frameTex;
		}
	}
	
	/// <summary>
	/// Pixels in the outer rows and columns get colorFrame, and the 14x14 interior gets colorFill.
	/// frameTex passes the same grey for both. DontSave keeps the texture out of saved scenes, and
	/// Apply uploads the pixels.
	/// </summary>
	private static Texture2D CreateFrameTex(Color colorFrame, Color colorFill) {
		var texture = new Texture2D(16, 16);
		texture.name = "[Generated] Frame Tex";
		texture.hideFlags = HideFlags.DontSave;
		
		for (int y = 0; y < 16; y++) {
			for (int x = 0; x < 16; x++) {
				if(y == 0 || y == 15 || x == 0 || x == 15) {
					texture.SetPixel(x, y, colorFrame);
				}else {
					texture.SetPixel(x, y, colorFill);
				}
			}
		}
		
		texture.Apply();
		texture.filterMode = FilterMode.Point;
		
		return texture;
	}
}
