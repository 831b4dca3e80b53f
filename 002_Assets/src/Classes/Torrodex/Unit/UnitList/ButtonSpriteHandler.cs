using UnityEngine;

public class ButtonSpriteHandler : MonoBehaviour
{
	public UISprite buttonSprite;
	public string spriteNamePrefix;

	protected void setSprite(string state) {
		buttonSprite.spriteName = spriteNamePrefix + state;
	}
}
