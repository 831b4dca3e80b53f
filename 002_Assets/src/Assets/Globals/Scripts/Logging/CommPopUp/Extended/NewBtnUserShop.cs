/*
 * Drives a basement button that shows either a user shop's sprite and name or an empty
 * construction slot, and sends clicks to one of three scenes. Start subscribes to the
 * "Basement.ClickBtnUserShop" message and fills the button through InitContent. Both InitContent
 * and the click handler call isUserShopCreated. That method reads the static
 * ProfileViewControl.currentProfileType to choose between the player's in-memory profile and the
 * friend profile stored in LocalStorage. ProfileViewControl calls InitContent again by SendMessage
 * when the viewed profile changes.
 */
using UnityEngine;

public class NewBtnUserShop : MessageBehaviour {
    public UISprite iCon;
    public UILabel label;

    public string sceneUserShopName = string.Empty;
    public string sceneCreateUserShopName = string.Empty;
    public string sceneTipOfUserStoreName = string.Empty;

    public void Start() {
        Messenger.RegisterListener( new Listener( "Basement.ClickBtnUserShop", gameObject, "btnUserShopOnClick" ) );

        InitContent();
    }

    public void InitContent() {
        // isUserShopCreated also enables or disables this object's BoxCollider, so this call
        // refreshes clickability as well as content.
        if( isUserShopCreated() ) {
            iCon.gameObject.SetActive( true );

            if( ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Self ) {
                DataMyProfileShow profile = CommData.myProfileShow;

                // Enum.Parse accepts a member name or a numeric string. A profile value matching
                // neither throws ArgumentException.
                Constants.ShopType shopType = ( Constants.ShopType ) System.Enum.Parse( typeof( Constants.ShopType ), profile.item.member.shop_type );
                Constants.ElementType elementType = ( Constants.ElementType ) System.Enum.Parse( typeof( Constants.ElementType ), profile.item.member.shop_element_type );

                SetPicture( shopType, elementType );
            } else if( ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Friend ) {
                DataFriendProfile profile = LocalStorage<DataFriendProfile>.LoadFromJson();

                Constants.ShopType shopType = ( Constants.ShopType ) System.Enum.Parse( typeof( Constants.ShopType ), profile.item.member.shop_type );
                Constants.ElementType elementType = ( Constants.ElementType ) System.Enum.Parse( typeof( Constants.ElementType ), profile.item.member.shop_element_type );

                SetPicture( shopType, elementType );
            }
        } else {
            // This branch leaves iCon's active state and the label colour as they were.
            iCon.spriteName = "fort_construction";
            label.text = Localization.instance.Get( "common_empty_space" );
        }
    }

    /// <summary>
    /// Builds both names from two parts. For example, Flame with Weapon gives sprite
    /// "fort_fireweapon" and localization key "sc_basement_fire_weapon". An enum value not listed
    /// leaves its part empty.
    /// </summary>
    public void SetPicture( Constants.ShopType shopType_, Constants.ElementType elementType_ ) {
        string shopTypeString = string.Empty;
        string elementTypeString = string.Empty;

        switch( shopType_ ) {
        case Constants.ShopType.Armor:
            shopTypeString = "protector";
            break;
        case Constants.ShopType.Weapon:
            shopTypeString = "weapon";
            break;
        default:
            break;
        }

        switch( elementType_ ) {
        case Constants.ElementType.Water:
            elementTypeString = "water";
            break;
        case Constants.ElementType.Wind:
            elementTypeString = "wind";
            break;
        case Constants.ElementType.Flame:
            elementTypeString = "fire";
            break;
        case Constants.ElementType.Earth:
            elementTypeString = "earth";
            break;
        case Constants.ElementType.Rainbow:
            elementTypeString = "rainbow";
            break;
        default:
            break;
        }

        iCon.spriteName = "fort_" + elementTypeString + shopTypeString;
        label.color = new Color32( 93, 57, 36, 255 );
        label.text = Localization.instance.Get( "sc_basement_" + elementTypeString + "_" + shopTypeString );
    }

    /// <summary>
    /// Drops the listener registered in Start so the messenger stops targeting this object.
    /// </summary>
    private void OnDestroy() {
        Messenger.RemoveListener( "Basement.ClickBtnUserShop", gameObject );
    }

    /// <summary>
    /// Re-checks shop existence at click time rather than relying on the state from InitContent.
    /// </summary>
    private void btnUserShopOnClick( Message m ) {
        if( isUserShopCreated() ) {
            iCon.gameObject.SetActive( true );
            changeScene( sceneUserShopName );
        } else {
            // The "Firest_To_User_Store" key exists only after an earlier click without a shop.
            // The first such click opens the tip scene, and later ones go straight to the create
            // scene.
            if( PlayerPrefs.HasKey( "Firest_To_User_Store" ) ) {
                changeScene( sceneCreateUserShopName );
            } else {
                changeScene( sceneTipOfUserStoreName );
            }

            // Set after either branch, so the tip scene is shown at most once per PlayerPrefs
            // store.
            PlayerPrefs.SetString( "Firest_To_User_Store", "true" );
        }
    }

    /// <summary>
    /// For a friend, a shop counts as open when both shop_element_type and shop_type differ from
    /// "0". For the player, the isShopCreated flag decides. A BoxCollider must be on this object.
    /// </summary>
    private bool isUserShopCreated() {
        bool ifOpeningUserShop = false;

        if( ProfileViewControl.currentProfileType == ProfileViewControl.ProfileType.Friend ) {
            DataFriendProfile dfrp = LocalStorage<DataFriendProfile>.LoadFromJson();
            if( dfrp.item.member.shop_element_type != "0" && dfrp.item.member.shop_type != "0" ) {
                ifOpeningUserShop = true;
            } else {
                ifOpeningUserShop = false;
            }

            GetComponent<BoxCollider>().enabled = ifOpeningUserShop;   //判斷是否Friend，需要的話，再關掉Collider
        } else {
            DataMyProfileShow dmp = CommData.myProfileShow;
            if( dmp.item.member.isShopCreated ) {
                ifOpeningUserShop = true;
            } else {
                ifOpeningUserShop = false;
            }

            // The player's own button stays clickable even without a shop, so a click can lead to
            // the tip or create scene.
            GetComponent<BoxCollider>().enabled = true;
        }

        return ifOpeningUserShop;
    }

    /// <summary>
    /// The scene change is requested by message, and ProfileViewControl also listens for it to
    /// reset its profile state.
    /// </summary>
    private void changeScene( string sceneName ) {
        Messenger.SendToListeners( new Message( "Scene.ChangeWithLeaveAnimation", sceneName ) );
    }
}
