/*
 * Drives one reward grid cell. BattleResult assigns a unit id, then an owned unit through SetUnit,
 * which sets up the level display and icon. The cell is then revealed first as a rarity crystal
 * (syncShowCrystal) and later as the unit (syncShowUnit). Once either reveal runs, isShown makes
 * any later SetUnit call do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleRewardItem : MonoBehaviour
{
    private const string UNIT_PATH = "Prefab/UnitIcon/";

	public UISprite sp_Crystal;

    public VELNELIXSpriteWithEffect effect;

    public AnimGroupHandler animationReward;

    public UnitIconHandler iconHandler;
    public List<GameObject> unitIcons;

	public GameObject		levelObj;
    public GameObject       levelNum;
    public GameObject       levelText;
    public ImageNumberGenerator levelGenerator;
	GameObject				lvMax;

    string unit_id = string.Empty;

    public string GetUnitID()
    {
        return unit_id;
    }

    DataUnitBase myUnit = null;

	bool isShown = false;

	bool needDetail;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

	public DataUnitBase GetUnit()
	{
		return myUnit;
	}

	public bool NeedDetail()
	{
		return needDetail;
	}

	public void SetUnitID(string id)
	{
        unit_id = id;
	}

	public void ShowCrystal(bool isShow)
	{
        // Looks up the child named sp_crystal on each call and needs myUnit set; rarity 3 gives
        // sprite crystal03.
        UISprite sp = transform.Find("sp_crystal").GetComponent<UISprite>();
        sp.spriteName = "crystal0" + myUnit.rarity;
		if (isShow)
		{
			sp.gameObject.SetActive(true);
		}
		else
		{
			sp.gameObject.SetActive(false);
		}
	}

	public void ShowUnit(bool isShow, bool isSkip)
	{
        AnimGroupHandler ani = animationReward;
        // replay starts false. A skip sets the icons straight to full scale without animating; a
        // show with no skip plays the animation.
        ani.replay = false;

		if (isSkip)
		{
			ani.replay = false;

		    foreach(var ui in unitIcons)
            {
                ui.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
		}
		else if (isShow)
		{
			ani.replay = true;
		}
	}

    //  消滅したユニットの報酬は詳細が出ないように
    public void SetUnit(DataUnitBase unit, bool detail)
    {
        // Units with a null, empty or "0" skin code are ignored, which leaves myUnit null and
        // needDetail unchanged.
        if (unit == null || string.IsNullOrEmpty(unit.skin_code) || unit.skin_code == "0")
        {
            return;
        }
        if(isShown)
        {
            return;
        }
        myUnit = unit;

		// Below max level the number is drawn; at max, a Max Level prefab is placed under levelObj
		// and the number objects are hidden.
		if (unit.max_unit_level > unit.unit_level) {
			levelGenerator.generate(unit.unit_level.ToString());
		} else {
			string lvMaxPath			= UNIT_PATH + "Max Level";
			Vector3 position			= new Vector3(-4.8f, -32f, -4f);

			GenerateObject(ref levelObj, lvMaxPath, position);

			var sp = levelObj.GetComponent<SpriteRenderer>();
			if(sp != null)
            {
				// Replaces the UI sorting layer that GenerateObject set.
				sp.sortingLayerName		= "Default";
			}

			levelNum.SetActive(false);
			levelText.SetActive(false);
		}

		needDetail = detail;

        StartCoroutine(iconHandler.setUnitIcon(myUnit.unit_id, myUnit.unit_level.ToString()));

        ShowUnit(false, false);
    }

    public void syncShowCrystal()
    {
        isShown = true;
        ShowUnit(false, false);
        ShowCrystal(true);
    }

    public IEnumerator syncShowUnit(bool isSkip)
    {
        isShown = true;
        effect.enabled = true;
        effect.self.enabled = true;
        ShowCrystal(false);
        ShowUnit(true, isSkip);
		yield break;
	}

	/// <summary>
	/// Loads the prefab from Resources, parents the instance under the current record and then
	/// replaces record with it, so levelObj afterwards points to the new child.
	/// </summary>
	void GenerateObject(ref GameObject record, string path, Vector3 position)
	{
		GameObject backup			= record;
		GameObject trinket			= Resources.Load(path) as GameObject;

		record						= Instantiate(trinket) as GameObject;
		record.transform.parent		= backup.transform;
		record.transform.localScale = Vector3.one;
		record.transform.localPosition = position;
		record.layer				= gameObject.layer;

		var sp = record.GetComponent<SpriteRenderer>();
		if(sp != null)
        {
			sp.sortingLayerName		= "UI";
		}
	}
}
