/*
 * Shows the summon effect for one unit. setUnit first hides the three mahouzin objects and the
 * seven star objects, then turns on one mahouzin and one star chosen by the unit's rarity. It then
 * gives every sprite in sp_mahouzins a name built from the unit's element type.
 */
using UnityEngine;

public class SummonEffectController : MonoBehaviour {
	public GameObject mahouzin_1;
	public GameObject mahouzin_2;
	public GameObject mahouzin_3;
	public UISprite[] sp_mahouzins;
	public GameObject star_1;
	public GameObject star_2;
	public GameObject star_3;
	public GameObject star_4;
	public GameObject star_5;
	public GameObject star_6;
	public GameObject star_7;

	
	void Start () {
	}
	
	void Update () {
	
	}
	
	public void setUnit(DataUnitBase unit) {
		int rarity = unit.rarity;
		int attribute = unit.element_type;

		// Everything is switched off first, so a controller that is reused for another unit shows
		// only the objects for the current one.
		mahouzin_1.SetActive(false);
		mahouzin_2.SetActive(false);
		mahouzin_3.SetActive(false);
		star_1.SetActive(false);
		star_2.SetActive(false);
		star_3.SetActive(false);
		star_4.SetActive(false);
		star_5.SetActive(false);
		star_6.SetActive(false);
		star_7.SetActive(false);
		
		// Rarity 1 to 3 picks the matching mahouzin. Rarity 4 to 7 all share mahouzin_3 with
		// star_4 to star_7. Any other value, 8 to 10 included, leaves everything hidden.
		switch (rarity) {
		case 1:
			mahouzin_1.SetActive(true);
			star_1.SetActive(true);
			break;
		case 2:
			mahouzin_2.SetActive(true);
			star_2.SetActive(true);
			break;
		case 3:
			mahouzin_3.SetActive(true);
			star_3.SetActive(true);
			break;
		case 4:
			mahouzin_3.SetActive(true);
			star_4.SetActive(true);
			break;
		case 5:
			mahouzin_3.SetActive(true);
			star_5.SetActive(true);
			break;
		case 6:
			mahouzin_3.SetActive(true);
			star_6.SetActive(true);
			break;
		case 7:
			mahouzin_3.SetActive(true);
			star_7.SetActive(true);
			break;
		case 8:
		case 9:
		case 10:
		default:
			break;
		}
		
		for (var i = 0; i < sp_mahouzins.Length; i++ ) {
			// The D2 format pads to two digits, so element 3 gives "mahou_sprite03" and element 12
			// gives "mahou_sprite12". The sprites are renamed even when the rarity shows nothing.
			sp_mahouzins[i].spriteName = string.Format( "mahou_sprite{0:D2}", attribute );
		}
	}
}
