/*
 * Switches the fever gauge between its normal and full-energy look. Both sprites and the bar glows
 * follow the flag, while the ball glow, the ready text, the clickable collider and the full-gauge
 * sound turn on only when fever is full outside battle.
 */
using UnityEngine; 

namespace Pelsaza.Battle
{
	public class FeverView : MonoBehaviour 
	{
	
		public UISprite feverBall;
		public string feverBallSpriteName;  
		public string feverBallFullEnergySpriteName;
		
		public UISprite energyBar;
		public string energyBarSpriteName;
		public string energyBarFullEnergySpriteName;
		
		public GameObject feverBallÍGlow;
		public GameObject energyBarGlow;
		public GameObject energyGlow;
		public GameObject feverTextReady;
	
		
		public void InitFeverView(bool isFeverMode)
		{
			feverBall.spriteName = isFeverMode ? feverBallFullEnergySpriteName : feverBallSpriteName;
			energyBar.spriteName = isFeverMode ? energyBarFullEnergySpriteName : energyBarSpriteName;
			
			energyBarGlow.SetActive(isFeverMode);
			energyGlow.SetActive(isFeverMode);
				
			// The same condition drives the next three steps, so the ball can be clicked only
			// while its ready cues are shown.
			collider.enabled = isFeverMode && !BattleManager.isInBattle;
			feverBallÍGlow.SetActive(isFeverMode && !BattleManager.isInBattle);
			feverTextReady.SetActive(isFeverMode && !BattleManager.isInBattle);
			
			if(isFeverMode && !BattleManager.isInBattle)
			{
				AudioCenter.player.PlaySE("bt_fever_full");
			}	
		}
	}
}
