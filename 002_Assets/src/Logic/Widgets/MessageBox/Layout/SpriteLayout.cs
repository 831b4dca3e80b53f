/*
 * Layout with a sprite and a label; after placement the sprite is resized to its pixel-perfect
 * size.
 */
using UnityEngine;

namespace MessageBox
{
	public class SpriteLayout : MessageLayout {

		#region Variables

		public UISprite sprite;
		public UILabel contentLabel;

		#endregion

		#region Methods
		public override void Deploy(Transform root) {
			base.Deploy(root);
			sprite.MakePixelPerfect();
		}
		#endregion
	}
}
