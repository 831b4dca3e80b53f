/*
 * Runs each shop purchase as a short-lived component. ShoppingBase adds the server request of type
 * T in Awake and lets the subclass pick its Commodity. In Start it checks the crystal balance and
 * the subclass's CheckBuyable, then confirms with the player and sends the request. The subclasses
 * differ in their buy rule and in how they copy the server reply into CommData.MemberMe,
 * CommCtrl.memberMe and local storage. Afterwards they post CommonUI.UpdateInfo so header and shop
 * labels refresh. Failures show a localized message taken from the server's error code.
 */
namespace Mall
{
    using System;
    using System.Collections;
    using Velnelix.ServerAccess;
    using UnityEngine;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Shape of the JSON error body that the request leaves in errorMessage; only error_code is
    /// read.
    /// </summary>
    public class ErrorResult
    {
        public System.Collections.Generic.List<string> error_keys { get; set; }
        public int error { get; set; }
        public string error_code { get; set; }
    }

    /// <summary>
    /// Awake runs during AddComponent, before ShoppingMall sets the ignore flag. Start runs later,
    /// so the flag is already set when Start reads it.
    /// </summary>
    public abstract class ShoppingBase<T> : MonoBehaviour, IShoppingBase where T : BaseRequest
    {
        /// <summary>
        /// Request component added to the same GameObject in Awake.
        /// </summary>
        protected T api = null;
        protected Commodity item;
        protected string errorCode;
        /// <summary>
        /// When true, Start sends the request without the confirm dialog.
        /// </summary>
        public bool igneoreMsg = false; 
        protected abstract void OnAwake();
        protected abstract bool CheckBuyable();
        protected abstract IEnumerator ExecuteAPI();

        private void Awake()
        {
            api = gameObject.AddComponent<T>();
            api.displayBackToTopButtonWhenDisconnect = false;
            OnAwake();
        }

        public void IgnoreCheckMessage(bool ignore)
        {
            igneoreMsg = ignore;
        }

        private void Start()
        {
            // バリデーション
            if (CommCtrl.memberMe.diamond < item.diamondCost)
            {
                // Too few crystals: the dialog offers the crystal shop, and the purchase object is
                // destroyed right away.
                MessageBox.Confirm messageBox = new MessageBox.Confirm();
                messageBox.contentLabel = "Sc_quest_story_ST_crystal_msg".Localize();
                messageBox.confirmButtonLabel = "Sc_quest_story_ST_button_crystal_buy".Localize();
                messageBox.OnConfirmButtonTweenFinished = () =>
                {
                    ViewDiamondItemList.ShowDiamondShow(false);
                };
                messageBox.Display();
                OnFinished();
                return;
            }

            if (!CheckBuyable())
            {
                // A failed rule check shows the entry's unableMessage. The object stays until the
                // next Buy replaces it.
                DisplayNoticeMessage(item.unableMessage);
                return;
            }        
            if (igneoreMsg == true)
            {
                StartCoroutine(ExecuteAPI());
            }
            else
            {
                DisplayBuyMessage();
            }
        }

        protected virtual void DisplayBuyMessage()
        {
            MessageBox.ShopConfirm messageBox = new MessageBox.ShopConfirm();
            messageBox.contentLabel = item.confirmMessage;
            messageBox.confirmButtonLabel = "Sc_battle_quest_btn_buy".Localize();
            messageBox.cancelButtonLabel = "Sc_battle_quest_btn_cancel".Localize();
            messageBox.iconName = item.itemIconCode;
            // The request starts only after the confirm button's tween finishes.
            messageBox.OnConfirmButtonTweenFinished += () => StartCoroutine(ExecuteAPI());
            messageBox.Display();
        }

        protected void DisplayNoticeMessage(string content)
        {
            MessageBox.Notice messageBox = new MessageBox.Notice();
            messageBox.contentLabel = content;
            // The notice closes after one second.
            messageBox.duringTime = 1f;
            messageBox.Display();
        }

        /// <summary>
        /// Default success path: refresh the member data from the server, broadcast it and destroy
        /// the object. The subclasses here override this without calling base.
        /// </summary>
        protected virtual void OnSuccess()
        {      
            StartCoroutine(UpdateMemberMe());
        }
        
        protected virtual void OnFail()
        {
            ErrorResult errorResult = null;
            try
            {
                // A body that fails to parse is logged and treated as having no code, so no notice
                // is shown.
                errorResult = JsonConvert.DeserializeObject<ErrorResult>(api.errorMessage);    
            }
            catch(System.Exception err)
            {
                Debug.Log(err.Message);
            }
            errorCode = errorResult != null ? errorResult.error_code : null;
            if (!string.IsNullOrEmpty(errorCode))
            {
                // The error code is used directly as the localization key.
                DisplayNoticeMessage(Localization.instance.Get(errorCode));
            }
            // With retryFlag set the object is kept alive; otherwise it is destroyed.
            if (!api.retryFlag)
            {
                OnFinished();
            }              
        }

        private void OnFinished()
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }

        private IEnumerator UpdateMemberMe()
        {
            // Adds the member request to this object and waits for it, so the broadcast carries
            // the refreshed data.
            Velnelix.ServerAccess.MemberMe script = gameObject.AddComponent<Velnelix.ServerAccess.MemberMe>();
            yield return StartCoroutine(script.request());
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
            
            OnFinished();
        }
    }

    public class ExtendUnitCapacity : ShoppingBase<Velnelix.ServerAccess.APIExtendUnitCapacity>
    {
        protected override void OnAwake()
        {
            item = Commodity.ExtendUnitCapacity;
        }
        protected  override bool CheckBuyable()
        {
            global::MemberMe myInfo = new global::MemberMe();
            // Blocked once the unit limit has reached Setting.MAX_UNIT_COUNT.
            if (myInfo.me.item.max_unit_count >= Setting.MAX_UNIT_COUNT) 
                return false;  
            return true;
        }

        protected  override IEnumerator ExecuteAPI()
        {
			// APIスクリプトの実行
			yield return StartCoroutine(api.request());

            if (api.isSucceed)
            {
                OnSuccess();
            }
            else
            {
                OnFail();
            }
        }

        protected override void OnSuccess()
        {
            // 通信成功した場合の処理
            JObject resultObj = JObject.Parse(api.responseData.json);
            // Copies max_unit_count and diamond from the reply, saves and broadcasts. The base
            // refresh is not called, so the object stays until the next Buy.
            CommData.MemberMe.item.max_unit_count = (int)resultObj["item"]["max_unit_count"];
            CommCtrl.memberMe.diamond = System.Convert.ToInt32(resultObj["item"]["diamond"].ToString());
            CommData.MemberMe.save(null);

            DisplayNoticeMessage(Localization.instance.Get("crystal_shop_unit_capacity_extension_succeeded_msg"));
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
        }
        protected override void OnFail()
        {
            Debug.Log("Mall ExtendUnitCapacity OnFail !!");
            base.OnFail();
        }
    }
    public class ExtendFriendCapacity : ShoppingBase<Velnelix.ServerAccess.APIExtendFriendCapacity>
    {
        protected override void OnAwake()
        {
            item = Commodity.ExtendFriendCapacity;
        }
        protected  override bool CheckBuyable()
        {
            return true;
        }

        protected  override IEnumerator ExecuteAPI()
        {
			// APIスクリプトの実行
			yield return StartCoroutine(api.request());

            if (api.isSucceed)
            {
                OnSuccess();
            }
            else
            {
                OnFail();
            }
        }

        protected override void OnSuccess()
        {
            // 通信成功した場合の処理
            JObject resultObj = JObject.Parse(api.responseData.json);
            // diamond goes to CommCtrl.memberMe and max_friend_count to CommData.MemberMe, which
            // is then saved.
            CommCtrl.memberMe.diamond = System.Convert.ToInt32(resultObj["item"]["diamond"].ToString());
            Debug.Log("data============="+resultObj);
            CommData.MemberMe.item.max_friend_count = System.Convert.ToInt32(resultObj["item"]["max_friend_count"].ToString());
            CommData.MemberMe.save(null);

            DisplayNoticeMessage(Localization.instance.Get("crystal_shop_friend_capacity_extension_succeeded_msg"));
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
        }
    }

    public class PvpTicketRecovery : ShoppingBase<Velnelix.ServerAccess.APIPvpTicketRecover>
    {
        protected override void OnAwake()
        {
            item = Commodity.PvpTicketRecovery;
        }
        protected  override bool CheckBuyable()
        {
            global::MemberMe myInfo = new global::MemberMe();
            // Blocked only when the ticket count is exactly 3.
            if (myInfo.pvpTicketCount == 3) 
                return false;
            return true;
        }

        protected  override IEnumerator ExecuteAPI()
        {     
			// APIスクリプトの実行
			yield return StartCoroutine(api.request());

            if (api.isSucceed)
            {
                OnSuccess();
            }
            else
            {
                OnFail();
            }
        }

        protected override void OnSuccess()
        {
            JObject resultObj = JObject.Parse(api.responseData.json);
            // Only pvp_at is copied from the reply before saving.
            CommData.MemberMe.item.pvp_at = (string)resultObj["item"]["pvp_at"];
            CommData.MemberMe.save(null);

            DisplayNoticeMessage(Localization.instance.Get("crystal_shop_ticket_recovery_succeeded_msg"));
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
        }

        protected override void OnFail()
        {
            Debug.Log("Mall StaminaRecovery OnFail !!");
            base.OnFail();
        }
    }

    public class StaminaRecovery : ShoppingBase<Velnelix.ServerAccess.APIStaminaRecover>
    {
        protected override void OnAwake()
        {
            item = Commodity.StaminaRecovery;
        }

        protected override bool CheckBuyable()
        { 
            DataMemberMe.Item me = CommData.MemberMe.item;
            // Blocked when stamina is already at or above its maximum.
            if (me.current_stamina >= me.max_stamina) 
                return false;
            return true;
        }

        protected override IEnumerator ExecuteAPI()
        {
			// APIスクリプトの実行
			yield return StartCoroutine(api.request());

            if (api.isSucceed)
            {
                OnSuccess();
            }
            else
            {
                OnFail();
            }
        }

        protected override void OnSuccess()
        {
            JObject resultObj = JObject.Parse(api.responseData.json);
            string recoveryTime = (string)resultObj["item"]["stamina_at"];
            // diamond is read through a string cast and then parsed as an integer.
            int diamondNum = int.Parse((string)resultObj["item"]["diamond"]);
            DateTime sub = DateTime.Parse(recoveryTime);
            sub = sub.AddYears(-1);
            CommData.MemberMe.item.stamina_at = sub.ToString();
            CommData.MemberMe.item.diamond = diamondNum;
            CommData.MemberMe.save(null);

            DisplayNoticeMessage(Localization.instance.Get("Sc_battle_reward_msg_recover"));
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
            // Two extra messages let quest screens react to the recovery.
            MessageManager.Instance.SendToListeners(new ObjectMessage("Questory.StaminaRecoverSuccess", null));
            MessageManager.Instance.SendToListeners(new Message("Questory.EventQuestStaminaRecoverSuccess"));
        }

        protected override void OnFail()
        {
            base.OnFail();
        }
    }

    public class ExtendAccessoryCapacity : ShoppingBase<Velnelix.ServerAccess.APIExtendAccessoryCapacity>
    {
        protected override void OnAwake()
        {
            item = Commodity.ExtendAccessoryCapacity;
        }
        protected  override bool CheckBuyable()
        {
            return true;
        }

        protected  override IEnumerator ExecuteAPI()
        {
			// APIスクリプトの実行
			yield return StartCoroutine(api.request());

            if (api.isSucceed)
            {
                OnSuccess();                             
            }
            else
            {
                OnFail();
            }
        }

        /// <summary>
        /// Accessory, armor and weapon replies are handled alike: diamond and the matching max
        /// count are copied, then CommData.MemberMe is saved and the update is broadcast.
        /// </summary>
        protected override void OnSuccess()
        {
            // 通信成功した場合の処理
            JObject resultObj = JObject.Parse(api.responseData.json);
            CommCtrl.memberMe.diamond = System.Convert.ToInt32(resultObj["item"]["diamond"].ToString());
            CommData.MemberMe.item.max_accessory_count = System.Convert.ToInt32(resultObj["item"]["max_accessory_count"].ToString());

            CommData.MemberMe.save(null);

            DisplayNoticeMessage(Localization.instance.Get("crystal_shop_accessory_capacity_extension_succeeded_msg"));
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
        }
    }

    public class ExtendArmorCapacity : ShoppingBase<Velnelix.ServerAccess.APIExtendArmorCapacity>
    {
        protected override void OnAwake()
        {
            item = Commodity.ExtendArmorCapacity;
        }

        protected  override bool CheckBuyable()
        {
            return true;
        }

        protected  override IEnumerator ExecuteAPI()
        {
			// APIスクリプトの実行
			yield return StartCoroutine(api.request());

            if (api.isSucceed)
            {
                OnSuccess();
            }
            else
            {
                OnFail();
            }
        }

        protected override void OnSuccess()
        {
            // 通信成功した場合の処理
            JObject resultObj = JObject.Parse(api.responseData.json);
            CommCtrl.memberMe.diamond = System.Convert.ToInt32(resultObj["item"]["diamond"].ToString());
            CommData.MemberMe.item.max_armor_count = System.Convert.ToInt32(resultObj["item"]["max_armor_count"].ToString());
            CommData.MemberMe.save(null);
            DisplayNoticeMessage(Localization.instance.Get("crystal_shop_armor_capacity_extension_succeeded_msg"));
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
        }
    }

    public class ExtendWeaponCapacity : ShoppingBase<Velnelix.ServerAccess.APIExtendWeaponCapacity>
    {
        protected override void OnAwake()
        {
            item = Commodity.ExtendWeaponCapacity;
        }
        protected  override bool CheckBuyable()
        {
            return true;
        }

        protected  override IEnumerator ExecuteAPI()
        {
			// APIスクリプトの実行
			yield return StartCoroutine(api.request());

            if (api.isSucceed)
            {
                OnSuccess();
            }
            else
            {
                OnFail();
            }
        }
        protected override void OnSuccess()
        {
            // 通信成功した場合の処理
            JObject resultObj = JObject.Parse(api.responseData.json);
            CommCtrl.memberMe.diamond = System.Convert.ToInt32(resultObj["item"]["diamond"].ToString());
            CommData.MemberMe.item.max_weapon_count = System.Convert.ToInt32(resultObj["item"]["max_weapon_count"].ToString());
            CommData.MemberMe.save(null);

            DisplayNoticeMessage(Localization.instance.Get("crystal_shop_weapon_capacity_extension_succeeded_msg"));
            MessageManager.Instance.SendToListeners(new ObjectMessage("CommonUI.UpdateInfo", CommData.MemberMe.item));
        }
    }
}
