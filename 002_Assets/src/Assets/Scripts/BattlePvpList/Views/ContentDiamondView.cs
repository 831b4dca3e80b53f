/*
 * Content entry with a name label and an icon sprite.
 */
using UnityEngine;

namespace BattlePvpHonorList {
	public class ContentDiamondView : ContentBaseView {
		public UILabel labelName;
		public UISprite spriteIcon;
	}
}
