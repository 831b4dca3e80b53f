/*
 * One piece of the summon puzzle grid. SummonPuzzleController sends eventSetupUI with the piece's
 * index and star value, and a value of 3, 4 or 5 picks the sprite. When
 * "SummonPuzzle.AnimDisappear" carries this piece's index, the piece plays puzzle_disappear.
 */
using UnityEngine;
using System.Collections;

public class LotteryPuzzle : MessageBehaviour
{
	private const string ANIM_HIDE = "puzzle_disappear";

	private UISprite uiSprite;
	/// <summary>
	/// Stays -1 until eventSetupUI assigns the piece's grid index.
	/// </summary>
	private int puzzleIndex = -1;

	protected override void OnAwake()
	{
		Messenger.RegisterListener(new Listener("SummonPuzzle.AnimDisappear", gameObject, "playAnimDisappear"));
		init();
	}

	private void Start()
	{

	}

	private void init()
	{
		this.uiSprite = GetComponent<UISprite>();
	}

	private void Update()
	{
	
	}

	private void eventSetupUI(Hashtable hashtable)
	{
		// Both values are parsed through ToString, so the boxed ints the controller adds work
		// here.
		this.puzzleIndex = int.Parse(hashtable["index"].ToString());
		if (this.uiSprite != null) {
			string colorName = "three";
			// Any value other than 3, 4 or 5 keeps the three-star sprite chosen above.
			switch (int.Parse(hashtable["value"].ToString())) {
			case 3:
				colorName = "three";
				break;
			case 4:
				colorName = "four";
				break;
			case 5:
				colorName = "five";
				break;
			}
			string sprName = string.Format("summon_puzzle_{0}_star", colorName);
			
			this.uiSprite.spriteName = sprName;
		}
	}

	private void eventPlayAnim(string animName)
	{
		if (this.animation != null) {
			// Stopping first clears whatever clip was running before the named clip plays.
			this.animation.Stop();
			this.animation.Play(animName);
		}
	}

	private void playAnimDisappear(Message m)
	{
		int index = int.Parse(m.MessageValue);
		if (index == this.puzzleIndex) {
			this.eventPlayAnim(ANIM_HIDE);
		}
	}
	
}
