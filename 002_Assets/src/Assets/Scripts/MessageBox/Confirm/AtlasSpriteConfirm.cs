/*
 * A confirm dialog showing a sprite from a caller-chosen UIAtlas. Show localizes the title and
 * content keys, stores the sprite name, atlas and confirm/cancel actions, then calls Display.
 * GenerateDefaultLayout runs the base layout first, then assigns its own AtlasSprite layout filled
 * with the atlas, sprite name and content text.
 */
using UnityEngine;

namespace MessageBox {
	public class AtlasSpriteConfirm : ShopConfirm {
		public UIAtlas uiAtlas;
		
		public static void Show(string titleLocKey, string contentLocKey, string spriteName, UIAtlas atlas, System.Action onConfirm, System.Action onCancel)
		{
			var confirm = new AtlasSpriteConfirm();
			confirm.titleLabel = Localization.instance.Get(titleLocKey);
			confirm.contentLabel = Localization.instance.Get(contentLocKey);
			confirm.iconName  = spriteName;
			confirm.uiAtlas = atlas;
			confirm.OnConfirmButtonClicked = onConfirm;
			confirm.OnCancelButtonClicked = onCancel;
			
			confirm.Display();
		}
		
		override protected void GenerateDefaultLayout()
		{
			base.GenerateDefaultLayout();
			
			var slayout = MessageLayoutTool.Generate(ELayout.AtlasSprite) as SpriteLayout;
			slayout.sprite.atlas = this.uiAtlas;
			slayout.sprite.spriteName = this.iconName;
			
			slayout.contentLabel.text = this.contentLabel;
			
			this.layout = slayout;
		}
		
		override protected void GenerateWindowSetting(){	
			base.GenerateWindowSetting();
		}
	}
}
