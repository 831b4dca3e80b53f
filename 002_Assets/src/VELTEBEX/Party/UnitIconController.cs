/*
 * Displays one member unit as an icon in the party editor. SetMemberUnit stores the unit and
 * starts a coroutine that downloads the units bundle, fades in the icon texture and then fills the
 * cost, element and level parts. ToBlank switches to an empty slot showing a shared loading
 * texture. The flag properties mirror their values onto matching widgets, and getCost reports 0
 * for a blank or empty slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnitIconController : TextureBundleLoader {
	public	UISprite		        background;
	public UILabel 			    blank;
	public UILabel			    cost;
	public UITexture            elementType;
	public UITexture	        icon;
	public UILabel			    level;
	public UISprite 		    partyMark;
	public UISprite 		    selectedMark;

	MemberUnit mMemberUnit = null;
	bool	mIsBlank = false;
	bool	mSelected = false;
	bool	mIsViewableCost = false;
	bool	mIsViewablePartyMark = false;
	Color	unselectableColor = new Color(0.7f, 0.7f, 0.7f, 1.0f);
	string	currSkinCode	= string.Empty;
	bool	mSelectable = true;

	/// <summary>
	/// Shared by every instance and loaded by the first Awake that finds it null.
	/// </summary>
	static Texture loadedTexture = null;

	void Awake() {
		if( loadedTexture == null )
			loadedTexture = Resources.Load("img/common/icon_loading", typeof(Texture2D)) as Texture2D;
	}

	public MemberUnit    memberUnit {
        get { 
			return mMemberUnit;
		}
        set {
			SetMemberUnit(value);
		}
	}

    public void SetMemberUnit(MemberUnit value) {
		mMemberUnit = value;
		mIsBlank = false;
		icon.gameObject.SetActive(true);
		// D10 zero-pads an integral skin code to ten digits, e.g. 1234 becomes 0000001234; a
		// PartyUnitIconHandler must be on this GameObject.
		StartCoroutine(SetUnitIcon(string.Format ("{0:D10}",value.skinCode)));
		blank.gameObject.SetActive(false);
		GetComponent<PartyUnitIconHandler>().setUnitData(value.getDataUnit());
	}

	public IEnumerator SetUnitIcon(string skinCode) {
		if( currSkinCode == skinCode )
			yield break;

		// Waits for the bundle download before calling LoadTexture and assigning the inherited
		// texture field.
		yield return StartCoroutine(DownloadBundle("units", skinCode ));

		LoadTexture(skinCode + "_icon");
		icon.mainTexture = texture;
		// Fades in by 0.2 per frame, so from alpha 0 it takes about five frames; the assignment
		// after the loop pins alpha at exactly 1.
		while(icon.alpha < 1.0f) {
			icon.alpha += 0.2f;
			yield return 0;
		}
		icon.alpha = 1.0f;

		cost.gameObject.SetActive(true);
		cost.GetComponent<UILabel>().text = "COST: " + this.mMemberUnit.cost.ToString();
		elementType.mainTexture = Resources.Load(string.Format ("img/unit/frame_icon_{0}", this.mMemberUnit.elementType), typeof(Texture2D)) as Texture2D;
		elementType.gameObject.SetActive(true);
		level.text = "LV:" + this.mMemberUnit.level.ToString();
		level.gameObject.SetActive(true);
	}

	public int		getCost() {
		if (memberUnit != null && ! mIsBlank) {
			return this.mMemberUnit.cost;
		}
		else {
			return 0;
		}
	}

	public bool		isBlank {
		get	{	
			return mIsBlank;
		}
	}

	public void ToBlank() {
		this.mIsBlank = true;
		blank.gameObject.SetActive(this.mIsBlank);
		elementType.gameObject.SetActive(!this.mIsBlank);
		icon.gameObject.SetActive(!this.mIsBlank);
		level.gameObject.SetActive(!this.mIsBlank);
		isViewablePartyMark 	= !this.mIsBlank;
		isViewableCost			= !this.mIsBlank;
		// mMemberUnit is kept, but getCost now returns 0 because mIsBlank is set.
		icon.mainTexture = loadedTexture;
	}

	public bool		selected {
		get {
			return mSelected;
		}
		set {
			this.mSelected = value;
			selectedMark.gameObject.SetActive(this.mSelected);
		}
	}

	public bool		isViewableCost {
		get {
			return mIsViewableCost;
		}
		set {
			mIsViewableCost = value;
			cost.gameObject.SetActive(mIsViewableCost);
		}
	}

	public bool		isViewablePartyMark {
		get {
			return mIsViewablePartyMark;
		}
		set {
			mIsViewablePartyMark = value;
			partyMark.gameObject.SetActive(mIsViewablePartyMark);
		}
	}

	public bool 	selectable {
		get {
			return mSelectable;
		}
		set {
			// Recolors only on an actual change, tinting level, element, background and icon gray
			// (0.7) when unselectable and white otherwise.
			if (mSelectable != value) {
				mSelectable	= value;
				var col = mSelectable ? Color.white : unselectableColor;
				level.color 	= col;
				elementType.color	= col;
				background.color	= col;
				icon.color	= col;
			}
		}
	}

}
