/*
 * Shows a unit's level as up to three digit sprites, or shows the max sprite when the level equals
 * the unit's max level. setUnit stores the unit and redraws it. A missing unit or an empty
 * skin_code hides both the max sprite and the digit group.
 */
using UnityEngine;

public class LevelDisplay : MonoBehaviour
{
	public UISprite sp_Level_Max;
	public GameObject obj_level;
	public UIGrid grid;
	public UISprite sp_Level_digit_1;
	public UISprite sp_Level_digit_2;
	public UISprite sp_Level_digit_3;
	
	[SerializeField]
	DataUnitBase unit	= null;

	// Use this for initialization
	void Start () {
		if ( unit == null || string.IsNullOrEmpty(unit.skin_code) ){
			clearLevel();
		} 
	}

	// Update is called once per frame
	void Update () {	
	}
	
	public void setUnit(DataUnitBase target){
		unit = target;
		showLevel();
	}
	
	protected virtual void clearLevel(){
		if (sp_Level_Max != null) {
			sp_Level_Max.enabled = false;
		}
		
		obj_level.SetActive( false );		
	}
	
	private void showLevel(){
		if (unit == null || string.IsNullOrEmpty (unit.skin_code)) {
			clearLevel();
			return;
		}
		
		if ( unit.unit_level == unit.max_unit_level){
			showLevelMax();
		} else {
			showLevelNumber();
		}
	}
	
	protected virtual void showLevelMax(){
		if (sp_Level_Max != null) {
			sp_Level_Max.enabled = true;
		}
		
		obj_level.SetActive( false );
	}
	
	protected virtual void showLevelNumber(){
		if (sp_Level_Max != null) {
			sp_Level_Max.enabled = false;
		}
		
		obj_level.SetActive( true );
		
		// Integer division splits the level into digits. For example, 57 gives digit1 7, digit2 5
		// and digit3 0, and 105 gives 5, 0 (after the modulo) and 1.
		int digit1 = unit.unit_level % 10;
		int digit2 = Mathf.FloorToInt(unit.unit_level / 10);
		
		if (digit2 > 0){
			digit2 = digit2 % 10; 
		}
		
		int digit3 = Mathf.FloorToInt(unit.unit_level / 100);
		
		if (digit3 > 0){
			digit3 = digit3 % 100;//3桁は通さない     
		}
		
		if(digit3 == 0){
			sp_Level_digit_3.gameObject.SetActive(false);
		}
		else{
			setNumber(sp_Level_digit_3, digit3);
		}
		
		// Only leading zeros are hidden. For 105, the middle 0 still shows because digit3 is set,
		// while for 57 the digit3 sprite is hidden.
		if ( ( digit2 == 0 ) && ( digit3 == 0 ) ){
			sp_Level_digit_2.gameObject.SetActive(false);
		}
		else{
			setNumber(sp_Level_digit_2, digit2);
		}
		
		
		if ( ( digit1 == 0 ) && ( digit2 == 0 ) && ( digit3 == 0 ) ){
			sp_Level_digit_1.gameObject.SetActive(false);
		}
		else{
			setNumber(sp_Level_digit_1, digit1);
		}
		
		// Has the grid lay out the shown digits again.
		grid.repositionNow = true;
	}
	
	protected virtual void setNumber(UISprite target, int number){
		// Sprite names end in the digit; for example, 7 gives common_txt_lv7.
		string spriteObjName = string.Format( "common_txt_lv{0:D}", number );
		target.spriteName = spriteObjName;
		target.gameObject.SetActive(true);
	}	
	
}
