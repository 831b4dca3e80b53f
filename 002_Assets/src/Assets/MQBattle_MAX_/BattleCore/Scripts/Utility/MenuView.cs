/*
 * Wires the battle menu buttons and their sub-panels, and fills a reward preview grid. Opening the
 * menu pauses the game by setting the time scale to 0. The help, reward and party panels hide the
 * menu without resuming, and closing any of them reopens the menu, so play resumes only when the
 * menu itself is closed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pelsaza.Battle
{
	public class MenuView : MonoBehaviour
	{
		public UIEventListener rewardPreviewButton;
		public UIEventListener partyInfoButton;
		public UIEventListener helpButton;
		public UIEventListener giveUpButton;
		public UIEventListener menuButton;
		public UIEventListener menuCloseButton;
		public UIEventListener helpCloseButton;
		public UIEventListener rewardPreviewCloseButton;
		public UIEventListener partyInfoCloseButton;
		
		public GameObject menuContainer;
		public GameObject helpContainer;
		public GameObject rewardPreviewContainer;
		public GameObject partyInfoContainer;
		public GameObject battleCheck;
		
		public Transform rewardItemRoot;
		public Sprite rewardBackground;
		public List<Sprite> battleRewards = new List<Sprite>();
		
		public BattleHelpView helpView;
		public BattleCheckHandler battleChecker;
		
		
		private void Awake()
		{
			menuButton.onClick = OpenBattleMenu;
			helpButton.onClick = OpenBattleHelpView;
			rewardPreviewButton.onClick = OpenRewardPreview;
			partyInfoButton.onClick = OpenPartyInfo;
				
			// The close button goes through a lambda because CloseBattleMenu's extra optional
			// parameter keeps it from matching the one-argument click delegate. isPlay defaults to
			// true, so this close resumes play.
			menuCloseButton.onClick = delegate(GameObject go) { CloseBattleMenu(go); };
			helpCloseButton.onClick = CloseBattleHelpView;
			rewardPreviewCloseButton.onClick = CloseRewardPrevie;
			partyInfoCloseButton.onClick = ClosePartyInfo;
		}
	
		private void OpenBattleMenu(GameObject go)
		{
			Time.timeScale = 0;
			menuContainer.SetActive(true);
		}
				
		private void CloseBattleMenu(GameObject go, bool isPlay=true)
		{
			if(isPlay)
			{
				Time.timeScale = 1;	
			}
			
			menuContainer.SetActive(false);
		}
				
		private void OpenBattleHelpView(GameObject go)
		{
			// Passing isPlay false hides the menu but leaves the time scale at 0 while the help
			// panel is open.
			CloseBattleMenu(null, false);
			helpContainer.SetActive(true);
			helpView.DisplayBattleHelp(BattleHelpView.InfoType.All, true);	
		}
		
		private void CloseBattleHelpView(GameObject go)
		{
			helpContainer.SetActive(false);
			helpView.DisplayBattleHelp(BattleHelpView.InfoType.All, false);
			OpenBattleMenu(null);
		}
		
		
		public void OpenRewardPreview(GameObject go)
		{
			
			CloseBattleMenu(null, false);
			rewardPreviewContainer.SetActive(true);
		}
		
		private void CloseRewardPrevie(GameObject go)
		{
			rewardPreviewContainer.SetActive(false);
			OpenBattleMenu(null);
		}
		
		
		public void OpenPartyInfo(GameObject go)
		{
			CloseBattleMenu(null, false);
			
			// The battle check object is reparented into the party panel and centred there each
			// time the panel opens.
			battleCheck.transform.parent = partyInfoContainer.transform;
			battleCheck.transform.localPosition = Vector3.zero;
			
			partyInfoContainer.SetActive(true);
		}
		
		private void ClosePartyInfo(GameObject go)
		{
			partyInfoContainer.SetActive(false);
			OpenBattleMenu(null);
		}

		
		public void AddRewardItem(Sprite rewardSprite)
		{
			// At most ten rewards are shown. The slot for the next one is the child whose name is
			// the current count, "0" for the first and "9" for the tenth.
			if(battleRewards.Count >= 10)
			{
				return;
			}
			
			Transform item = rewardItemRoot.Find(battleRewards.Count.ToString());
			item.Find("Icon").GetComponent<SpriteRenderer>().sprite = rewardSprite;
			item.Find("Background").GetComponent<SpriteRenderer>().sprite = rewardBackground;
			// Adding to the list after filling the slot moves the next call on to the following
			// child.
			battleRewards.Add(rewardSprite);
		}
	}
}
