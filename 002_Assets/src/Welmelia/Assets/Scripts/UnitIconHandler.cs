/*
 * Shows one unit's icon using SpriteRenderer children found by name under this transform: the unit
 * portrait, an element background and an element badge, plus status overlays and a sort-data
 * label. setUnitIcon is the entry coroutine. It checks the unit id against the cached units and
 * then the friendly master list, and waits for the inherited downloadImage to fetch the artwork.
 * It then assigns the portrait sprite and the two element sprites. The child renderers, the
 * extra-icon component and the SortData child are each looked up or created on first access and
 * cached in backing fields, so later calls reuse them.
 */
using System.Collections;
using UnityEngine;


public class UnitIconHandler : UnitImageLoader {
	private bool maxLevelTextureEnabled = false;



	/// <summary>
	/// Backing fields for the lazy properties below. They stay null if the named child or its
	/// SpriteRenderer is missing, and the lookup runs again on the next access.
	/// </summary>
	protected SpriteRenderer _backgroundRenderer;
	protected SpriteRenderer _elementRenderer;



	public string unitId { get; set; }
	public string level { get; set; }
	
	public string maxLevel { get; set; }

	public string unitGameObjName = "Icon";
	protected SpriteRenderer backgroundRenderer {
		get {
			if(_backgroundRenderer == null) {
				Transform spriteBg = transform.Find("Sprite Background");
				if (spriteBg != null) {
					_backgroundRenderer = spriteBg.GetComponent<SpriteRenderer>();
				}
			}
			return _backgroundRenderer;
		}
	}
	
	protected SpriteRenderer elementRenderer {
		get {
			if(_elementRenderer == null) {
				Transform spriteElement = transform.Find("Sprite Element Type");
				if (spriteElement != null) {
					_elementRenderer = spriteElement.GetComponent<SpriteRenderer>();
				}
			}
			return _elementRenderer;
		}
	}

	private UnitIconExtra _extraHandler { get; set; }

	/// <summary>
	/// Adds a UnitIconExtra to this GameObject on first access, so the icon setters below work
	/// without one being placed in the scene beforehand.
	/// </summary>
	protected UnitIconExtra extraHandler {
		get {
			if(_extraHandler == null) {
				_extraHandler = gameObject.AddComponent<UnitIconExtra>();
			}
			return _extraHandler;
		}
	}
	
	private UnitDisplaySortDataHandler _sortDataHandler { get; set; }
	
	/// <summary>
	/// On first access, creates a child GameObject named SortData at the parent's origin, with unit
	/// scale and the parent's layer so it renders with the icon, then attaches the sort-data
	/// display to it.
	/// </summary>
	private UnitDisplaySortDataHandler sortDataHandler {
		get {
			if(_sortDataHandler == null) {
				GameObject sortDataGameObject = new GameObject("SortData");
				sortDataGameObject.transform.parent = transform;
				sortDataGameObject.transform.localPosition = Vector3.zero;
				sortDataGameObject.transform.localScale = Vector3.one;
				sortDataGameObject.layer = gameObject.layer;
				_sortDataHandler = sortDataGameObject.AddComponent<UnitDisplaySortDataHandler>();
			}
			return _sortDataHandler;
		}
	}
	protected Transform levelTransform;
	protected Transform maxLevelTransform;
	
	/// <summary>
	/// Both children are looked up once here; the fields stay null if the hierarchy has no Level or
	/// Max Level child.
	/// </summary>
	protected virtual void Awake(){
		levelTransform = transform.Find("Level");
		maxLevelTransform = transform.Find("Max Level");
	}
	protected virtual void OnEnable()
	{
		
	}


	protected virtual void OnDisable()
	{

	}
	
	/// <summary>
	/// Builds a Resources path by appending the element type, e.g. element type 2 loads
	/// img/unit/frame_background_icon_2, and logs a warning instead of failing when the sprite is
	/// absent.
	/// </summary>
	private void setBackground(string elementType){
		if(backgroundRenderer != null) {
			string resourcesPath = "img/unit/frame_background_icon_" + elementType;
			backgroundRenderer.sprite = Resources.Load(resourcesPath, typeof(Sprite)) as Sprite;
			if(backgroundRenderer.sprite == null) {
				Debug.LogWarning("missing resources: " + resourcesPath);
			}
		}
	}
	
	private void setElementType(string elementType){
		if(elementRenderer != null) {
			string resourcesPath = "img/unit/frame_icon_" + elementType;
			elementRenderer.sprite = Resources.Load(resourcesPath, typeof(Sprite)) as Sprite;
			if(elementRenderer.sprite == null) {
				Debug.LogWarning("missing resources: " + resourcesPath);
			}
		}
	}
	
	public void SetExtraIcon(DataUnitBase data) {
		// The protected flag is on only for the exact string "1". A unit counts as equipped when
		// any of its armor, weapon or accessory codes is non-empty.
		extraHandler.Protected 	= (data.on_protect == "1") ? true : false;
		SetEquipedIcon((data.armor_code == string.Empty && data.weapon_code == string.Empty && data.accessory_code == string.Empty) ? false : true);
		extraHandler.Partyed = false;
		extraHandler.Partyed = data.inParty;
	}

	public void SetEquipedIcon(bool show) {
		extraHandler.Equiped = show;
	}

	public void SetSkillExpUpIcon(bool show) {
		extraHandler.SkillExpUp 	= show;
	}
	
	public void SetParty(bool state)
	{
		extraHandler.Partyed = state;
	}
	
	public int SelectedNumber { set { extraHandler.SelectNumber = value; } }
	
	/// <summary>
	/// Keeps the data so that setLevel can later read the current and maximum levels from it.
	/// </summary>
	public void SetSortData(string sortFieldName, DataUnitBase _unitData) {
		UnitData = _unitData;
		sortDataHandler.DisplaySortData(sortFieldName, _unitData);
	}

	/// <summary>
	/// Shows the current and maximum level taken from UnitData, which SetSortData stores; with no
	/// stored data this does nothing.
	/// </summary>
	public void setLevel(string level) {
		if (UnitData != null) {
			sortDataHandler.DisplayLevel(UnitData.unit_level, UnitData.max_unit_level);
		}
	}
	
	/// <summary>
	/// The text "max" in any letter case passes 0 and 0 to the display. Other text is parsed as the
	/// current level against a maximum of 999, and an empty string gives level 0, e.g. "15"
	/// displays 15 against 999.
	/// </summary>
	public void setLevelByText(string level){
		if(level.ToLower() == "max"){
			sortDataHandler.DisplayLevel(0, 0);
		}else{
			int lvnow = string.IsNullOrEmpty(level) ? 0 : int.Parse(level);
			sortDataHandler.DisplayLevel(lvnow, 999);
		}

	}
	public bool MaxLevelTextureEnabled{
		get{return maxLevelTextureEnabled;}
		set{maxLevelTextureEnabled = value;}
	

	}

	public IEnumerator setUnitIcon(string unitId, string level = "0") {
		this.unitId = unitId;
		this.level = level;
		
		// Ends the coroutine without changing the display when the id is in neither the cached
		// units nor the friendly master list.
		bool isExitMasterList = false;
		if (CommData.CachedUnits != null) {
			isExitMasterList = CommData.CachedUnits.ContainsKey(unitId);
		}
		if (!isExitMasterList) {
			isExitMasterList = (CommData.MasterUnitFriendly != null && CommData.MasterUnitFriendly.unitItems.ContainsKey(unitId));
		}
		if (!isExitMasterList) {
			Debug.LogWarning("missing master unit data: " + unitId);
			yield break;
		}
		
		// Must finish before the portrait is assigned below, because downloadImage fills the
		// inherited sprite when iconType is Icon.
		yield return StartCoroutine(downloadImage(unitId));
		
		DataUnitBase unit;
		// Cached units take priority over the master list, in the same order as the existence
		// check above.
		if (CommData.CachedUnits != null && CommData.CachedUnits.ContainsKey(unitId)) {
			unit = CommData.CachedUnits[unitId];
		} else {
			unit = CommData.MasterUnitFriendly.unitItems[unitId];
		}

		// Requires a child named by unitGameObjName that carries a SpriteRenderer.
		SpriteRenderer iconRenderer = transform.Find(unitGameObjName).GetComponent<SpriteRenderer>();
		iconRenderer.sprite = sprite;

		setLevel(level);
		
		setBackground(unit.element_type.ToString());
		
		setElementType(unit.element_type.ToString());

	}
	/// <summary>
	/// Shows the placeholder loading sprite and clears both element sprites. The zero-second wait
	/// makes the coroutine resume on a later frame.
	/// </summary>
	public IEnumerator SetLoadingImage() {

		SpriteRenderer iconRenderer = transform.Find(unitGameObjName).GetComponent<SpriteRenderer>();
		iconRenderer.sprite = Resources.Load("img/common/icon_loading", typeof(Sprite)) as Sprite;
		
		backgroundRenderer.sprite = null;

		
		elementRenderer.sprite = null;
		
		yield return new WaitForSeconds( 0f );
	}
	public DataUnitBase UnitData { get; set; }
}
