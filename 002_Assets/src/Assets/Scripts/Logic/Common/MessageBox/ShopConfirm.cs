/*
 * A confirmation window whose layout is a Shop SpriteLayout showing contentLabel and the iconName
 * sprite; buttons and callbacks come from Confirm unchanged.
 */
using UnityEngine;
using MessageBox;

namespace MessageBox
{
	public class ShopConfirm : Confirm
	{
		public string iconName;

		protected override void GenerateDefaultLayout () {
			SpriteLayout layout = MessageLayoutTool.Generate (ELayout.Shop) as SpriteLayout;
			layout.contentLabel.text = contentLabel;
			layout.sprite.spriteName = iconName;
			this.layout = layout;
		}

		protected override void GenerateWindowSetting () {
			base.GenerateWindowSetting ();
		}

	}
}
