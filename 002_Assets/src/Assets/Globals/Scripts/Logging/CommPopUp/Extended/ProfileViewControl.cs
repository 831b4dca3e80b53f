/*
 * Runs the profile panel, which shows either the player's own profile or another member's. The
 * choice comes from the static currentProfileType and currentFriendID, which other scripts also
 * read. Start subscribes to messages, creates a child UnitImageLoader, then runs Init and SetData.
 * Init hides icons and request buttons, and SetData fills labels from CommData or from profiles
 * saved in LocalStorage. The same pair is re-run on "Profile.Update" and
 * "Friend.RefreshRequestingPersons". Opening and closing plays the attached tweeners forward or
 * back. Scene-change messages return the state to Self, and an entered member code is checked
 * before a request is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Velnelix.ServerAccess;
public class ProfileViewControl : MessageBehaviour {
    /// <summary>
    /// 目前的個人畫面是屬於朋友or個人
    /// pattern :0 自己 1 朋友 
    /// </summary>
    public enum ProfileType {
        Self = 0,
        Friend = 1
    }

    public static DataPersonProfile personProfile;

    public UITexture memberIcon;
    public UITexture memberIconType;
    public UITexture memberIconBack;
    public UILabel memberName;
    public UILabel memberLevel;
    public UILabel memberTitle;
    public UILabel memberID;
    public UILabel memberInformation;
    public UILabel unitLevel;
    public UILabel memberLastLoginTime;
    public UILabel memberDescription;
    public UILabel memberPVPWinAmount;

    public GameObject optionSettingObj;

    public UIButton editInformationButton;
    private UnitImageLoader imageLoader;

    public UISlider sliderBGM;
    public UISlider sliderSE;
    public UITexture Background;

    //控制按鈕是否顯示
    public GameObject[] needControlViewButtons;
    public GameObject btnShop;
    public GameObject btnGotoLastScene;
    public GameObject btnCloseProfile;
    public GameObject friendFriendFriendList;
    public GameObject friendFriendProfile;
    public GameObject memberCode;
    public GameObject[] btnFriendAskStyle;
    public GameObject subDataView;
    public GameObject memberInvitation;
    public GameObject setting;

    public UILabel label_member;
    public UILabel label_member_default;

    public UISprite sprite_profile_bg;
    public GameObject friendDeleteObj;

    public GameObject equipShopButton;

    /// <summary>
    /// Shared with NewBtnUserShop. ChangeScene returns it to Self on most scene changes.
    /// </summary>
    public static ProfileType currentProfileType = ProfileType.Self;
    /// <summary>
    /// Id of the member being viewed. SetData compares it with FriendController's lists, and it is
    /// handed to FriendAsk and FriendFriendController.
    /// </summary>
    public static string currentFriendID = string.Empty;

    private UITweener[] tweens;

    private void Start() {
        // Handlers are named by string, so these names must stay in step with the private methods
        // below.
        Messenger.RegisterListener( new Listener( "Profile.Display", gameObject, "OpenFileDisplay" ) );
        Messenger.RegisterListener( new Listener( "Profile.MemberInvitation", gameObject, "SendApiToMemberInvitation" ) );
        Messenger.RegisterListener( new Listener( "Profile.MemberInvitationOver", gameObject, "MemberInvitationOver" ) );

        Messenger.RegisterListener( new Listener( "Profile.Update", gameObject, delegate( Message m ) {
            Init();
            SetData();
        } ) );

        // This object also sends this message itself, from GotoFriendFriendScene and
        // DeleteFriendSuccess.
        Messenger.RegisterListener( new Listener( "Scene.ChangeWithLeaveAnimation", gameObject, "ChangeScene" ) );
        Messenger.RegisterListener( new Listener( "Scene.gotoFriendFriendUI", gameObject, "GotoFriendFriendScene" ) );

        Messenger.RegisterListener( new Listener( "Friend.AskFriend", gameObject, "AskPerson" ) );
        Messenger.RegisterListener( new Listener( "Friend.RefreshRequestingPersons", gameObject, "RefreshWaitingPersons" ) );

        // Every UITweener on this object, which OpenFileDisplay plays as a group.
        tweens = GetComponents<UITweener>();

        Messenger.SendToListeners( new Message( "Scene.TopCommonUIActive", "false" ) );

        // The loader sits on a child GameObject, so Unity destroys it along with this panel.
        var iconCameraHolder = new GameObject();
        iconCameraHolder.transform.parent = transform;
        imageLoader = iconCameraHolder.AddComponent<UnitImageLoader>();
        imageLoader.iconType = UnitImageLoader.Size.Icon;

        // Init runs before SetData because Init hides the icon textures, which setUnitIcon turns
        // back on once the image has loaded.
        Init();
        SetData();
        CheckMemberInvitation();

        // Assigning onClick replaces any earlier handler on friendDeleteObj rather than adding to
        // it.
        UIEventListener.Get( friendDeleteObj ).onClick = DeleteFriend;
    }

    private void Update() {
        // Runs every frame: once the input label holds any text, the placeholder label is blanked.
        if( label_member.text != string.Empty ) {
            label_member_default.text = string.Empty;
        }
    }

    public void OnDestroy() {
        // Removes each of the eight listeners registered in Start, including the Profile.Update
        // delegate, by message name and gameObject.
        Messenger.RemoveListener( "Profile.Display", gameObject );
        Messenger.RemoveListener( "Scene.ChangeWithLeaveAnimation", gameObject );
        Messenger.RemoveListener( "Profile.MemberInvitation", gameObject );
        Messenger.RemoveListener( "Profile.MemberInvitationOver", gameObject );

        Messenger.RemoveListener( "Scene.gotoFriendFriendUI", gameObject );

        Messenger.RemoveListener( "Friend.AskFriend", gameObject );
        Messenger.RemoveListener( "Friend.RefreshRequestingPersons", gameObject );
        Messenger.RemoveListener( "Profile.Update", gameObject );
    }

    /// <summary>
    /// 初始化內容
    /// </summary>
    public void Init() {
        // Puts the panel into the common starting state. SetData then turns on what applies; the
        // Friend branch hides memberCode again.
        memberIcon.gameObject.SetActive( false );
        memberIconType.gameObject.SetActive( false );
        memberIconBack.gameObject.SetActive( false );
        memberLastLoginTime.text = string.Empty;
        btnGotoLastScene.SetActive( false );
        memberCode.SetActive( true );

        for( int i = 0; i < btnFriendAskStyle.Length; i++ ) {
            btnFriendAskStyle[i].SetActive( false );
        }
    }

    /// <summary>
    /// 打開/關閉檔案夾
    /// </summary>
    /// <param name="m">M.</param>
    private void OpenFileDisplay( Message m ) {
        // bool.Parse accepts "true" or "false" in any case and throws on anything else.
        bool ifOpen = bool.Parse( m.MessageValue );

        for( int i = 0; i < tweens.Length; i++ ) {
            if( ifOpen ) {
                tweens[ i ].PlayForward();
            } else {
                tweens[ i ].PlayReverse();
            }
        }

        ButtonMessageHandler bmh = friendFriendProfile.GetComponent<ButtonMessageHandler>();
        // Stores the opposite state on the friend-profile button, so its next press toggles the
        // panel.
        bmh.messageValue = ( !ifOpen ).ToString();
    }

    private void AskPerson( Message m ) {
        FriendAsk.CreateRequest( currentFriendID );
    }

    private void RefreshWaitingPersons( Message m ) {
        Init();
        SetData();
    }

    private void GotoFriendFriendScene( Message m ) {
        // The id is passed through a static field because the panel is left by scene change.
        FriendFriendController.Friend_ID = currentFriendID;
        Messenger.SendToListeners( new Message( "Scene.ChangeWithLeaveAnimation", "sc_friend_friend" ) );
    }

    private void ChangeScene( Message m ) {
        Debug.LogWarning( m.MessageValue );

        // For these targets, or in Patrol mode, the profile type and friend id are left unchanged.
        if( m.MessageValue == "sc_friend_friend" ||
            m.MessageValue == "sc_user_eqpt_store" || FriendController.ifGoingFriend == FriendController.FriendControlType.Patrol ) return;

        // Returning to the basement from a friend's profile rebuilds the panel as Self: the folder
        // is closed, content is refilled and the shop button is refreshed.
        if( m.MessageValue == "sc_basement" && currentProfileType == ProfileType.Friend ) {
            currentProfileType = ProfileType.Self;
            currentFriendID = string.Empty;
            OpenFileDisplay( new Message( "Profile.Display", "false" ) );
            Init();
            SetData();
            equipShopButton.SendMessage( "InitContent" );
        }

        // Every scene change not returned from above ends with state Self and no friend id.
        currentProfileType = ProfileType.Self;
        currentFriendID = string.Empty;
    }

    /// <summary>
    /// 刪除好友
    /// </summary>
    private void DeleteFriend( GameObject gObj_ ) {
        new MessageBox.Confirm() {
            cancelButtonLabel = Localization.instance.Get( "common_no" ),
            confirmButtonLabel = Localization.instance.Get( "common_yes" ),
            contentLabel = Localization.instance.Get( "confirm_delete_friend" ),
            OnConfirmButtonClicked = ConfirmToDeleteFriend
        }.Display();
    }

    private void ConfirmToDeleteFriend() {
        // The id to remove comes from the stored DataFriendProfile, not from currentFriendID.
        DataFriendProfile dfp = LocalStorage<DataFriendProfile>.LoadFromJson();
        FriendBreak.CreateRequest( dfp.item.member.member_id, DeleteFriendSuccess );
    }

    private void DeleteFriendSuccess() {
        // After a successful removal the player is sent to the friend list scene.
        Messenger.SendToListeners( new Message( "Scene.ChangeWithLeaveAnimation", "sc_friend" ) );
    }

    /// <summary>
    /// 資料匯入
    /// </summary>
    public void SetData() {
        // Hidden first; only the existing-friend branch shows it again.
        friendDeleteObj.SetActive( false );
        switch( currentProfileType ) {
        case ProfileType.Self:
            // Self case: buttons for editing and settings are shown, and the data comes from
            // CommData.myProfileShow.
            sprite_profile_bg.height = 330;
            subDataView.SetActive( true );

            btnCloseProfile.SetActive( true );
            optionSettingObj.SetActive( true );
            friendFriendFriendList.SetActive( false );
            friendFriendProfile.SetActive( false );

            for( int i = 0; i < needControlViewButtons.Length; i++ ) {
                needControlViewButtons[ i ].SetActive( true );
            }

            DataMyProfileShow dmp = CommData.myProfileShow;

            editInformationButton.gameObject.SetActive( true );

            StartCoroutine( setUnitIcon( dmp.item.member.unit_id ) );

            memberName.text = dmp.item.member.member_name;
            memberLevel.text = dmp.item.member.member_level;
            // int.Parse throws if honor_level is not an integer string.
            memberTitle.text = DataMasterHonorList.GetDisplayName( int.Parse( dmp.item.member.honor_level ) );
            memberID.text = dmp.item.member.member_id;
            memberDescription.text = dmp.item.member.member_description;
            // The member code comes from CommData.MemberMe, not from the profile record.
            memberCode.transform.FindChild( "Code" ).GetComponent<UILabel>().text = CommData.MemberMe.item.member_code;
            memberInformation.text = dmp.item.member.member_description;
            memberPVPWinAmount.text = dmp.item.member.pvp_won_count.ToString();
            unitLevel.text = "Lv" + dmp.item.member.unit_level;
            Background.gameObject.SetActive( true );
            break;
        case ProfileType.Friend:
            // The shop button's content depends on currentProfileType, so it is rebuilt for the
            // friend view.
            equipShopButton.SendMessage( "InitContent" );
            subDataView.SetActive( false );
            memberCode.SetActive( false );

            btnCloseProfile.SetActive( false );

            if( FriendController.ifGoingFriend == FriendController.FriendControlType.Patrol ) {
                // In Patrol mode mouse and touch are switched off on the "Content/Camera" UICamera
                // found by path.
                UICamera contentCamera = GameObject.Find( "Content/Camera" ).GetComponent<UICamera>();
                contentCamera.useMouse = false;
                contentCamera.useTouch = false;
            }

            btnGotoLastScene.SetActive( true );
            optionSettingObj.SetActive( false );

            editInformationButton.gameObject.SetActive( false );

            for( int i = 0; i < needControlViewButtons.Length; i++ ) {
                needControlViewButtons[ i ].SetActive( false );
            }

            friendFriendProfile.SetActive( true );
            // A friend's profile always opens with the folder tweened forward.
            OpenFileDisplay( new Message( "Profile.Display", "true" ) );

            Background.gameObject.SetActive( false );

            if( FriendController.IsFriendID( currentFriendID ) ) {
                // A confirmed friend gets the taller background together with the delete button,
                // plus a last-login difference computed from last_active_at.
                sprite_profile_bg.height = 400;
                friendDeleteObj.SetActive( true );
                DataFriendProfile dfp = LocalStorage<DataFriendProfile>.LoadFromJson();   //讀取檔案

                memberName.text = dfp.item.member.member_name;
                memberLevel.text = dfp.item.member.member_level;
                memberTitle.text = DataMasterHonorList.GetDisplayName( int.Parse( dfp.item.member.honor_level ) );
                memberID.text = dfp.item.member.member_id;
                memberDescription.text = dfp.item.member.member_description;
                StartCoroutine( setUnitIcon( dfp.item.member.unit_id ) );
                memberPVPWinAmount.text = dfp.item.member.pvp_won_count.ToString();
                memberInformation.text = dfp.item.member.member_description;
                unitLevel.text = "Lv" + dfp.item.member.unit_level;
                memberLastLoginTime.text = CommMethods.GetDateDifference( dfp.item.member.last_active_at );
            } else {
                // btnFriendAskStyle needs at least two entries. Index 1 is shown when this person
                // is requesting; index 0 is shown when they are neither waiting nor the player.
                // Viewing your own id shows neither.
                if( FriendController.IsRequestingPersonID( currentFriendID ) ) {
                    btnFriendAskStyle[ 1 ].SetActive( true );
                } else if( !FriendController.IsWaitPersonID( currentFriendID ) && currentFriendID != CommData.MemberMe.item.member_id.ToString() ) {
                    btnFriendAskStyle[ 0 ].SetActive( true );
                }

                friendFriendFriendList.SetActive( false );

                DataPersonProfile dfp = LocalStorage<DataPersonProfile>.LoadFromJson();   //讀取檔案

                // The shop button appears only when both shop fields differ from "0". This branch
                // never hides it.
                if( dfp.item.member.shop_type != "0" && dfp.item.member.shop_element_type != "0" ) {
                    btnShop.SetActive( true );
                }

                memberName.text = dfp.item.member.member_name;
                memberLevel.text = dfp.item.member.member_level;
                memberTitle.text = DataMasterHonorList.GetDisplayName( int.Parse( dfp.item.member.honor_level ) );
                memberID.text = dfp.item.member.member_id;
                memberDescription.text = dfp.item.member.member_description;
                StartCoroutine( setUnitIcon( dfp.item.member.unit_id ) );
                memberInformation.text = dfp.item.member.member_description;
                // For non-friends the PvP win count is read from the guild record rather than the
                // member record.
                memberPVPWinAmount.text = dfp.item.guild.pvp_won_count.ToString();
                unitLevel.text = "Lv" + dfp.item.member.unit_level;
            }
            break;
        }
    }

    /// <summary>
    /// 檢查會員填寫推薦碼按鈕是否顯示
    /// </summary>
    private void CheckMemberInvitation() {
        // in_review non-zero, or a PlayerPrefs key named after the MemberInvitation type, hides
        // the invitation entry and moves the settings block to y 0.
        if( CommData.Login.item.in_review != 0 || PlayerPrefs.HasKey( typeof( MemberInvitation ).ToString() ) ) {
            memberInvitation.SetActive( false );
            setting.transform.localPosition = new Vector3( setting.transform.localPosition.x, 0f, 0f );
        } else {
            memberInvitation.SetActive( true );
        }
    }

    /// <summary>
    /// 【會員推薦碼】 表演完成
    /// </summary>
    private void MemberInvitationOver( Message m ) {
        // Slides the settings block to y 0 and the invitation entry to x -640 over 0.3 seconds,
        // then shows a one-second notice.
        CommMethods.GameObjectTweenMove( setting, null, new Vector3( setting.transform.localPosition.x, 0f, 0f ), 0.3f );
        CommMethods.GameObjectTweenMove( memberInvitation, null, new Vector3( -640f, memberInvitation.transform.localPosition.y, 0f ), 0.3f );

        new MessageBox.Notice() {
            contentLabel = Localization.instance.Get( "message_notice_member_invitation_sucess" ),
            duringTime = 1f
        }.Display();
    }

    #region Member Code
    private void SendApiToMemberInvitation( Message m ) {
        // Both the localized placeholder text and an empty label count as no input.
        if( label_member.text == Localization.instance.Get( "sc_basement_membercode_input" ) || label_member.text == string.Empty ) { //如果輸入值為空
            new MessageBox.Notice() {
                contentLabel = Localization.instance.Get( "member_code_Please_Input_Tip" ),
                duringTime = 0.5f
            }.Display();
            return;
        }

        // checkMemberCode shows its own dialog when it rejects the code, so this method just
        // stops.
        if( checkMemberCode( label_member.text ) ) {
            //判斷是否為自己的會員號碼
            new MessageBox.Confirm() {
                cancelButtonLabel = Localization.instance.Get( "common_no" ),
                confirmButtonLabel = Localization.instance.Get( "common_yes" ),
                contentLabel = Localization.instance.Get( "message_MemberInvitation" ),
                OnConfirmButtonClicked = delegate {
                    // label_member.text is read when confirm is pressed, not when the box opened.
                    MemberInvitation.CreateRequest( label_member.text );
                }
            }.Display();
        }
    }

    private bool checkMemberCode( string code ) {
        if( code == CommData.MemberMe.item.member_code ) {
            new MessageBox.OneClick() {
                contentLabel = Localization.instance.Get( "membercode_error_user" ),
                confirmButtonLabel = Localization.instance.Get( "common_yes" )
            }.Display();
            return false;
        }

        return true;
    }
    #endregion

    /// <summary>
    /// Sets the unit icon.
    /// </summary>
    /// <param name="unitId_">Unit identifier.</param>
    public IEnumerator setUnitIcon( string unitId_ ) {
        // Waits for the download and uses imageLoader.texture only after it completes.
        yield return StartCoroutine( imageLoader.downloadImage( unitId_ ) );
        memberIcon.mainTexture = imageLoader.texture;

        // An unknown unit id shows a check window and stops. The icon texture is already set, but
        // the icon and both frames stay hidden.
        if( !CommData.MasterUnitFriendly.unitItems.ContainsKey( unitId_ ) ) {
            CheckWindowsManager.CreateCheckWindowModel00( "Not UNIT TYPE::" + unitId_ );
            yield break;
        }

        string element_type_ = CommData.MasterUnitFriendly.unitItems[ unitId_ ].element_type.ToString();
        // The element type's string form is appended, so each element needs both frame_icon_ and
        // frame_background_icon_ sprites under Resources. A missing one makes the as-cast null and
        // .texture throws.
        string resourcesLocation = "img/unit/frame_icon_" + element_type_;

        memberIconType.mainTexture = ( Resources.Load( resourcesLocation, typeof( Sprite ) ) as Sprite ).texture;
        memberIcon.gameObject.SetActive( true );
        memberIconType.gameObject.SetActive( true );

        resourcesLocation = "img/unit/frame_background_icon_" + element_type_;

        memberIconBack.mainTexture = ( Resources.Load( resourcesLocation, typeof( Sprite ) ) as Sprite ).texture;
        memberIconBack.gameObject.SetActive( true );
    }
}
