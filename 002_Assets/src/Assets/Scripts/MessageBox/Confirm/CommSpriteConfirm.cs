/*
 * A confirm dialog whose body is a SpriteLayout, with contentLabel as its text and iconName as its
 * sprite name. It does not call the base layout builder.
 */
using UnityEngine;

namespace MessageBox {
	public class CommSpriteConfirm : Confirm {
		
		public string iconName;
		
		override protected void GenerateDefaultLayout()
		{	
			var sprite = MessageLayoutTool.Generate(ELayout.SpriteLayout) as SpriteLayout;
			sprite.contentLabel.text = contentLabel;
			sprite.sprite.spriteName = iconName;
			
			this.layout = sprite;
		}

		override protected void GenerateWindowSetting(){
			base.GenerateWindowSetting();
		}
	}
}
