/*
 * Drives the button for the player's own shop from CommData.myProfileShow. When the shop exists,
 * Init sets a background sprite, a localized name and an element icon; otherwise it shows the
 * not-built sprite. Clicks, whether direct or through the Basement.ClickBtnUserShop message, open
 * the shop scene or the shop-creation scene. The choice depends on the created flag, which is read
 * again on every click.
 */
using UnityEngine;

public class BtnUserShop : MessageBehaviour {
    public UILabel label_btnName;
    public UISprite sprite_background;
    public UITexture sprite_equipType;

    public string sceneUserShopName = string.Empty;
    public string sceneCreateUserShopName = string.Empty;

    private MessageRegisterHelper msgRegHelper;

    /// <summary>
    /// Indexed by the parsed shop_element_type, so valid values are 0 to 5; anything else throws
    /// IndexOutOfRangeException.
    /// </summary>
    private string[] weaponShopNames = new string[] {
        "sc_usershop_name_weapon_none",
        "sc_usershop_name_weapon_flame",
        "sc_usershop_name_weapon_water",
        "sc_usershop_name_weapon_wind",
        "sc_usershop_name_weapon_earth",
        "sc_usershop_name_weapon_rainbow",
    };

    private string[] armorShopNames = new string[] {
        "sc_usershop_name_armor_none",
        "sc_usershop_name_armor_flame",
        "sc_usershop_name_armor_water",
        "sc_usershop_name_armor_wind",
        "sc_usershop_name_armor_earth",
        "sc_usershop_name_armor_rainbow",
    };

    private string notBuildSpriteKey = "fort_btn_equipment-shop_notmake";
    private string BuildWeaponSpriteKey = "fort_btn_equipment-shop_ring";
    private string BuildArmorSpriteKey = "fort_btn_equipment-shop_bracelet";

    protected override void OnAwake()
    {
        msgRegHelper = new MessageRegisterHelper(Messenger);
        // The message handler reuses the click path, so another object can trigger the same
        // navigation as a tap.
        msgRegHelper.register(new Listener("Basement.ClickBtnUserShop", gameObject, m => btnUserShopOnClick(gameObject)));
    }
   
    public void Start() {
        UIEventListener.Get(gameObject).onClick = btnUserShopOnClick;

        Init();
    }
    
    void OnDestroy() {
        msgRegHelper.unregisterAll();
    }
    
    private void Init() {
        sprite_equipType.gameObject.SetActive(false);
        
        if (isUserShopCreated()) {
            sprite_equipType.gameObject.SetActive(true);
            
            DataMyProfileShow dataProfile = CommData.myProfileShow;
            int index = int.Parse(dataProfile.item.member.shop_element_type);
            
            // Shop type "1" selects the weapon name table and sprite; any other value selects the
            // armor ones.
            if (dataProfile.item.member.shop_type == "1") {
                sprite_background.spriteName = BuildWeaponSpriteKey;
                label_btnName.text = Localization.instance.Get(weaponShopNames[index]);
            } else {
                label_btnName.text = Localization.instance.Get(armorShopNames[index]);
                sprite_background.spriteName = BuildArmorSpriteKey;
            }
            
            // The icon path is built from the raw element type string. Resources.Load returns null
            // when no asset matches, and the texture access on the next line would then throw.
            string path = "img/unit/ico_element_" + dataProfile.item.member.shop_element_type;
            Sprite element = Resources.Load(path, typeof(Sprite)) as Sprite;
            sprite_equipType.mainTexture = element.texture;
        } else {
            sprite_background.spriteName = notBuildSpriteKey;
        }
    }
    
    private void btnUserShopOnClick(GameObject gObj_) {
        if (isUserShopCreated()) {
            changeScene(sceneUserShopName);
        } else {
            changeScene(sceneCreateUserShopName);
        }
    }

    private bool isUserShopCreated() {
        DataMyProfileShow dataProfile = CommData.myProfileShow;
        return dataProfile.item.member.isShopCreated;
    }
    
    private void changeScene(string sceneName) {
        Messenger.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", sceneName));
    }
}
