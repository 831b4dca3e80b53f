/*
 * Shows a friend's level as a single sprite named by its number, and turns the max-level renderer
 * on only when the maximum is shown.
 */
using UnityEngine;

public class BattleFriendLevel : LevelDisplay {
	public SpriteRenderer	level_Max_Sp_Render;
	protected override void setNumber (UISprite target, int number)
	{
		// The whole number becomes one sprite name, so level 12 selects the sprite "12".
		var num_s = number.ToString ();
		target.spriteName =num_s;
		target.gameObject.SetActive (true);
	}

	protected override void clearLevel ()
	{
		base.clearLevel ();
		level_Max_Sp_Render.enabled = false;
	}
	protected override void showLevelMax ()
	{
		base.showLevelMax ();
		level_Max_Sp_Render.enabled = true;
	}

	protected override void showLevelNumber ()
	{
		base.showLevelNumber ();
		level_Max_Sp_Render.enabled = false;
	}
}
