/*
 * Wraps a title prefab. Play replays its AnimGroupHandler, and SetSpriteName sets the same sprite
 * on the Clear_Image and Clear_Glow children and resizes each to its sprite's pixel size.
 */
using UnityEngine;

namespace BattlePvpResult
{
	public class RewardTitleView : MonoBehaviour
	{
		public void Play()
		{
			AnimGroupHandler animGroupHandler = GetComponent<AnimGroupHandler>();
			animGroupHandler.replay = true;
		}
		
		public void SetSpriteName(string spriteName)
		{
			Transform img = transform.Find("Clear_Image");
			img.gameObject.GetComponent<UISprite>().spriteName = spriteName;
			img.gameObject.GetComponent<UISprite>().MakePixelPerfect();
			
			img = transform.Find("Clear_Glow");
			img.gameObject.GetComponent<UISprite>().spriteName = spriteName;
			img.gameObject.GetComponent<UISprite>().MakePixelPerfect();
		}
	}
}
