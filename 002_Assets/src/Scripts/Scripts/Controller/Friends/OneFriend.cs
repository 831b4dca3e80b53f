/*
 * One row of a friend list. It shows a member's name, id, level, a display name from
 * DataMasterHonorList, last activity, shop type and unit icon. It also offers action buttons that
 * depend on the friend type. SetData fills the labels and stores the member and unit ids. Start,
 * which Unity runs later, wires the buttons and loads the unit icon for the stored unit id, so
 * SetData has to be called before Start. Each confirmed action sends a request and passes
 * DeleteItem to it. DeleteItem plays the row's tweeners, and DeleteOver destroys the row and has
 * the parent UITable lay out again.
 */
using UnityEngine;
using System.Collections;

public class OneFriend : MessageBehaviour {

	/// <summary>
	/// None has no case in SetType, so it leaves the button visibility as it was.
	/// </summary>
	public enum EnumFriendType {
		None,
		Normal,
		Requesting,
		Waiting,
		FriendFriend
	}

	public UITexture memberIcon;
	public UITexture memberType;
	public UILabel   memberName;
	public UILabel   memberLevel;
	public UILabel   memberID;
	public UILabel   memberTime;
	public UILabel   memberDesignation;
	public UILabel   idTitle;
	public UIDragCamera dragCamera;

	public UIButton gotoFriendBtn;
	public UIButton friendDetailBtn;
	public UIButton agreeAskFriendBtn;
	public UIButton refuseAskFriendBtn;
	public UIButton cancelAskFriendBtn;

	public SpriteRenderer unitIcon;
	public SpriteRenderer unitElementType;
	public SpriteRenderer unitBackground;

	public UILabel housetype;
	public SpriteRenderer houseElement;
	
	string strMemberID = string.Empty;
	string strUnitID   = string.Empty;
	
	private UnitImageLoader	imageLoader;
	private FriendListController.IDataOneMember data = null;

    public UITexture memberbackground;

	
	protected override void OnAwake() {
		
	}

	void OnDisable() {
	}
	
	void OnDestroy() {
	}

	// Use this for initialization
	void Start () {

		// The row button and the detail button both open the member's profile.
		UIEventListener.Get(this.gotoFriendBtn.gameObject).onClick	= this.GotoFriend;
		UIEventListener.Get(this.friendDetailBtn.gameObject).onClick = this.GotoFriend;
		UIEventListener.Get (this.agreeAskFriendBtn.gameObject).onClick = this.AgreeAskFriend;
		UIEventListener.Get (this.refuseAskFriendBtn.gameObject).onClick = this.RefuseAskFriend;
		UIEventListener.Get (this.cancelAskFriendBtn.gameObject).onClick = this.CancelAskFriend;

		// The image loader lives on a new child GameObject, so it is destroyed together with this
		// row.
		GameObject loaderObj = new GameObject();
		loaderObj.transform.parent 		= this.transform;
		this.imageLoader 				= (UnitImageLoader)loaderObj.AddComponent<UnitImageLoader>();
		this.imageLoader.iconType		= UnitImageLoader.Size.Icon;
			
		// strUnitID must already be set here. Unity runs Start only after the code that
		// instantiated the row has finished, and that is when FriendFriendController calls
		// SetData.
		StartCoroutine( this.setUnitIcon(this.strUnitID));
	}


    public void GotoFriend(GameObject gObj_) {

		FriendController.ifGoingFriend = FriendController.FriendControlType.GotoFriend;
        // Ids that FriendController does not recognise as friends get a person profile request,
        // and friends get a friend profile request.
        if(!FriendController.IsFriendID(this.strMemberID))
        {
            PersonProfile.CreateRequest(strMemberID, true);
        }
        else
        {
            FriendProfile.CreateRequest(strMemberID, true);
        }
    }

    public void DeleteFriend(GameObject gObj_) {
		// Action buttons only open a yes/no dialog. The request is sent from the matching Confirm
		// method when the player confirms.
		new MessageBox.Confirm() { 
			cancelButtonLabel	= Localization.instance.Get("common_no"), 
			confirmButtonLabel	= Localization.instance.Get("common_yes"),
			contentLabel		= Localization.instance.Get("confirm_delete_friend"),
			OnConfirmButtonClicked = this.ConfirmToDeleteFriend
		}.Display();

    }

    public void ConfirmToDeleteFriend() {
        // DeleteItem is handed to the request so the row can animate out when the request calls it
        // back.
        FriendBreak.CreateRequest(this.strMemberID, this.DeleteItem);
    }

    public void CancelAskFriend(GameObject gObj_) {
		new MessageBox.Confirm() { 
			cancelButtonLabel	= Localization.instance.Get("common_no"), 
			confirmButtonLabel	= Localization.instance.Get("common_yes"),
			contentLabel		= Localization.instance.Get("confirm_cancel_friend"),
			OnConfirmButtonClicked = this.ConfirmCancelAskFriend
		}.Display();
    }   

	public void ConfirmCancelAskFriend() {
		FriendStopAsking.CreateRequest(this.strMemberID, this.DeleteItem);	
	}

	public void RefuseAskFriend(GameObject gObj_) {
		new MessageBox.Confirm() { 
			cancelButtonLabel	= Localization.instance.Get("common_no"), 
			confirmButtonLabel	= Localization.instance.Get("common_yes"),
			contentLabel		= Localization.instance.Get("confirm_refuse_friend"),
			OnConfirmButtonClicked = this.ConfirmRefuseAskFriend
		}.Display();
	}
	
	public void ConfirmRefuseAskFriend() {
		FriendRefuse.CreateRequest(this.strMemberID, this.DeleteItem);
	}
	
	public void AgreeAskFriend(GameObject gObj_) {
		new MessageBox.Confirm() { 
			cancelButtonLabel	= Localization.instance.Get("common_no"),  
			confirmButtonLabel	= Localization.instance.Get("common_yes"),
			contentLabel		= Localization.instance.Get("confirm_arrge_friend"),
			OnConfirmButtonClicked = this.ConfirmAgreeAskFriend
		}.Display();
	}
	
	public void ConfirmAgreeAskFriend() {
		FriendAccept.CreateRequest(this.strMemberID, this.DeleteItem);
	}

	public void SetType(EnumFriendType type_) {

		// Button visibility per type: Normal shows detail only, Requesting shows cancel only,
		// Waiting shows agree and refuse, and FriendFriend hides all four. gotoFriendBtn is not
		// changed for any type.
		switch(type_) {
			case EnumFriendType.Normal:
				this.friendDetailBtn.gameObject.SetActive(true);
				this.agreeAskFriendBtn.gameObject.SetActive(false);
                this.refuseAskFriendBtn.gameObject.SetActive(false);
                this.cancelAskFriendBtn.gameObject.SetActive(false);
                break;
                
            case EnumFriendType.Requesting:
                this.friendDetailBtn.gameObject.SetActive(false);
				this.agreeAskFriendBtn.gameObject.SetActive(false);
				this.refuseAskFriendBtn.gameObject.SetActive(false);
				this.cancelAskFriendBtn.gameObject.SetActive(true);
				break;

			case EnumFriendType.Waiting:
				this.friendDetailBtn.gameObject.SetActive(false);
				this.agreeAskFriendBtn.gameObject.SetActive(true);
				this.refuseAskFriendBtn.gameObject.SetActive(true);
				this.cancelAskFriendBtn.gameObject.SetActive(false);
				break;
				
            case EnumFriendType.FriendFriend:
                this.friendDetailBtn.gameObject.SetActive(false);
                this.agreeAskFriendBtn.gameObject.SetActive(false);
                this.refuseAskFriendBtn.gameObject.SetActive(false);
                this.cancelAskFriendBtn.gameObject.SetActive(false);
                break;
                    
        }
        
    }

	
	public void SetData(string memberLevel_, string memberName_, string memberID_, string unitID_, string unitLevel_, string shopType_,string shopElement_) {
		// Passes an empty last-active time, which leaves memberTime blank.
		this.SetData(memberLevel_, memberName_, memberID_, unitID_, unitLevel_,string.Empty ,shopType_, shopElement_);
	}

	public void SetData(string memberLevel_, string memberName_, string memberID_, string unitID_, string unitLevel_, string lastTime_,string shopType_,string shopElement_) {
		//setup data bindings for UI display

		this.idTitle.text = Localization.instance.Get("common_friend") + "ID:";

        UITools.setChildLabelText(this.gotoFriendBtn.gameObject, "UnitLevel", unitLevel_);
		// unitLevel_ must be an integer string. If it is not, int.Parse throws and the labels
		// after it are not set.
		this.memberDesignation.text = DataMasterHonorList.GetDisplayName(int.Parse(unitLevel_));
        this.memberName.text        = memberName_;
        this.memberID.text          = memberID_;
        this.memberLevel.text       = memberLevel_;
		this.strMemberID            = memberID_;
		this.strUnitID              = unitID_;
		
		if(lastTime_ != string.Empty) {
			this.memberTime.text		= CommMethods.GetDateDifference(lastTime_) ;
		}
		else {
			this.memberTime.text		= string.Empty;
		}
		// The label width is read before the text changes, so the element icon can be shifted by
		// the difference.
		float oldwidth = housetype.width;
		// shopType_ is compared as text: 1 selects the weapon shop label, 2 the armour label, and
		// any other value clears it.
		if( shopType_ == 1.ToString () ) {
			this.housetype.text = Localization.instance.Get("sc_create_shop_wepon_btn_lbl") + ":";
		}
		else if ( shopType_ == 2.ToString () ) {
			this.housetype.text = Localization.instance.Get("sc_create_shop_armor_btn_lbl") + ":";
		}
		else {
			this.housetype.text = string.Empty;
		}
		string resourcesLocation = "img/unit/ico_element_" + shopElement_;
		// Example: a width of 80 before and 120 after, with a label scale of 0.5, moves
		// houseElement 20 units right. A shorter label moves it left. The shift adds to the
		// current position, so repeated calls accumulate.
		float difw = (housetype.width - oldwidth) * housetype.transform.localScale.x;
		houseElement.transform.localPosition = new Vector3(difw + houseElement.transform.localPosition.x, houseElement.transform.localPosition.y, houseElement.transform.localPosition.z);
		houseElement.sprite = Resources.Load(resourcesLocation, typeof (Sprite)) as Sprite;

	
	}

	public IEnumerator setUnitIcon(string unitId_) {

		yield return StartCoroutine(this.imageLoader.downloadImage(unitId_));
		// The sprite covers the whole downloaded texture, with its pivot at the centre and one
		// pixel per unit.
		this.unitIcon.sprite			= Sprite.Create(this.imageLoader.texture,new Rect(0,0,this.imageLoader.texture.width,this.imageLoader.texture.height), Vector2.one * 0.5f, 1.0f);
        // The unit's element type, looked up in the master data by unit id, selects both the frame
        // sprite and the background sprite.
        string element_type_            = CommData.MasterUnitFriendly.unitItems[unitId_].element_type.ToString();
        string resourcesLocation        = "img/unit/frame_icon_" + element_type_;    
        this.unitElementType.sprite     = Resources.Load(resourcesLocation, typeof (Sprite)) as Sprite;
        resourcesLocation               = "img/unit/frame_background_icon_" + element_type_; 
        this.unitBackground.sprite           = Resources.Load(resourcesLocation, typeof (Sprite)) as Sprite;
    }

	public void DeleteItem() {

		// Every UITweener on the row plays forward. Removing the row is done separately by
		// DeleteOver.
		UITweener[] _tweener_Arr = this.GetComponents<UITweener> ();

		for (int i=0; i<_tweener_Arr.Length; i++) {
			_tweener_Arr[i].PlayForward();
		}
	}

	public void DeleteOver() {
		// Requires the parent to have a UITable. Flagging repositionNow makes the remaining rows
		// get laid out again.
		this.transform.parent.GetComponent<UITable>().repositionNow = true;
		GameObject.Destroy (this.gameObject);
	}
	
	public string getMemberId() {
		if(this.data != null) {
			return this.data.getMemberId();
		}
		else {
			return "0";
		}
	}

}
