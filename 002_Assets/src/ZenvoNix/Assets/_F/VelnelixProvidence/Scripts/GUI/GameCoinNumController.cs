/**
 * GameCoinNumController.cs 遊戲幣顯示
 * 
 * ----
 * 遊戲幣控制區（框框）
 * 
 **/
 

using UnityEngine;


public class GameCoinNumController : MessageBehaviour {
	
	
	public UISprite spriteGameCoin;		// 遊戲幣圖示
	public UILabel  uiLabelNum;			// 遊戲幣數量
	
	
/*------System------*/
	void Start () {
		
	}

	void Update () {

	}
/*---------------------------*/
	
	
	
	
/*------UI event------*/
	public void setLabelNum(int num){
		// Shows the coin count as plain integer text.
		UITools.setLabelText(uiLabelNum, num.ToString());
	}
	
	
	
	
/*------Function------*/
	
	public int getWidth() {
		// Adds the sprite and label widths, counting a missing part as 0. For example, 40 plus 60
		// gives 100.
		int width = 0;
		if (spriteGameCoin != null) {
			width += spriteGameCoin.width;
		}
		if (uiLabelNum != null) {
			width += uiLabelNum.width;
		}
		
		return width;
	}
}
