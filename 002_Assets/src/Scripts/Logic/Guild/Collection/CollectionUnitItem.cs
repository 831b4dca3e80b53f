/*
 * Fills one gallery icon for a unit: a row of digit sprites spelling the unit id, a frame and
 * background chosen by element type, and the unit's icon texture. When no texture is given, it
 * shows a question-mark icon with no frame or background.
 */
using UnityEngine;

public class CollectionUnitItem : MonoBehaviour 
{
    public string unitID;
    public Sprite[] numSpritesBase;

    public SpriteRenderer backGround;
    public SpriteRenderer unitIcon;
    public SpriteRenderer unitType;
    public SpriteRenderer number;

    public Texture2D aaa;

    private Vector3 UNIT_ICON_POSITION = new Vector3(0,0,8.9f);
    private Vector3 UNIT_ICON_SCALE = new Vector3(1f,1f,1f);

    void Start()
    {
    }
    public void SetData(string unit_ID_,Texture2D unitIcon_)
    {
        string d_UnitIDStr = unit_ID_.ToString();
        // Creates one child sprite per character, 14 units apart at y = -45, so id "305" puts
        // digits at x = 0, 14 and 28. Each character must be a digit with a matching entry in
        // numSpritesBase, and each call adds a new set of children.
        for(int  i = 0 ; i < d_UnitIDStr.Length; i++)
        {
            GameObject item_ = new GameObject();
            item_.transform.parent = transform;
            item_.transform.localScale = Vector3.one;
           var spNub = item_.AddComponent<SpriteRenderer>();
			spNub.sprite = numSpritesBase[int.Parse(d_UnitIDStr[i].ToString())];
			item_.transform.localPosition = new Vector3(14*i,-45,0);
        }
        unitID = unit_ID_;
        var d_ElementType = CommData.MasterUnitFriendly.unitItems[unit_ID_].element_type.ToString();
        var d_UrlForDest = "img/unit/frame_icon_"+d_ElementType;

		var UnitType = Resources.Load(d_UrlForDest,typeof(Sprite)) as Sprite;
		d_UrlForDest = "img/unit/frame_background_icon_"+d_ElementType;
		var BackGround = Resources.Load(d_UrlForDest,typeof(Sprite)) as Sprite;
        if(UnitType != null)
        {
            unitType.sprite = UnitType;
            unitType.gameObject.SetActive(true);
        }
        if(BackGround!=null)
        {
            backGround.sprite = BackGround;
            backGround.gameObject.SetActive(true);
        }

		if(unitIcon_ == null)
		{
			d_UrlForDest = "img/unit/collection_icon_question";
			unitIcon.sprite = Resources.Load(d_UrlForDest,typeof(Sprite)) as Sprite;
            backGround.gameObject.SetActive(false);
            unitType.gameObject.SetActive(false);
			return;
		}
		// Takes the bottom-left 96×96 pixels with a centred pivot at one pixel per unit, so the
		// texture must be at least 96 pixels on each side.
		unitIcon.sprite = Sprite.Create(unitIcon_,new Rect(0,0,96,96),new Vector2(0.5f,0.5f),1f);
		unitIcon.transform.localPosition = UNIT_ICON_POSITION;
		unitIcon.transform.localScale = UNIT_ICON_SCALE;

    }
}
