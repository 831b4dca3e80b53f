using UnityEngine;

/// <summary>The home screen's art that the game loads by path: the element icons (blank placeholders).</summary>
public static partial class Prefabs
{
	static void RegisterHome()
	{
		for (int element = 1; element <= 6; element++)
		{
			string path = "img/unit/ico_element_" + element;
			Texture2D texture = new Texture2D(2, 2) { name = "ico_element_" + element };
			Host.AddResource(path, Sprite.Create(texture, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f)));
		}
	}
}
