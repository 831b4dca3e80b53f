/*
 * Runs a present list screen. On start it makes three server requests in turn, then fetches
 * details for unit presents whose ids are in neither unit cache, builds pooled list cells for the
 * current page and fills the count tips for pages 0 to 2. Page changes come in as messages; each
 * one reloads that page's data and rebuilds the cells. Error messages open a chain of capacity
 * dialogs. Their confirm button leads to a diamond-shortage dialog or to an extension purchase.
 * msgPresentType carries the triggering message from the dialogs to the success callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerAccess;
using PathologicalGames;
using PresentType = CommTypes.EnumPresentValueType;

namespace Present
{
    /// <summary>
    /// These attributes make Unity add the three request components, which Awake fetches with
    /// GetComponent.
    /// </summary>
    [RequireComponent(typeof(PresentList))]
    [RequireComponent(typeof(FriendGiftList))]
    [RequireComponent(typeof(APIPresentShopList))]
    public class PresentController : MonoBehaviour 
    {
        /// <summary>
        /// GenerateList looks the pool up by this name every time, so a pool with this name must be
        /// registered with PoolManager before any list is built.
        /// </summary>
        private const string POOL = "Present Pool";
        /// <summary>
        /// Name of the prefab that Spawn creates for each list row.
        /// </summary>
        private const string LIST_CELL = "Present Cell";

        private SpawnPool pool;
        private PresentList presentAPI;
        private FriendGiftList giftAPI;
        private APIPresentShopList shopAPI;
        private ShowUnit showUnitAPI;
        /// <summary>
        /// Holds the last error message. The second dialog's cancel path, ExtendSucceededCallback
        /// and WaitToCheckUnitLimit read it, and it is reset to null after a successful extension.
        /// </summary>
        private Message msgPresentType;

        /// <summary>
        /// Created only after every request in UpdatePresentList has finished. Each GetData call
        /// loads a new list, so a count must be read right after the call that produced it.
        /// </summary>
        private PresentDataController dataController;
        /// <summary>
        /// Starts at 0. Pages 0, 1 and 2 each map to one of the three count tips.
        /// </summary>
        private int currentPage;

        public UIGrid listGrid;
        public UIDraggableCamera listCamera;
        public CountTipControl presentCountTip;
        public CountTipControl fpCountTip;
        public CountTipControl incomeCountTip;
        public UIAtlas commonAtlas;
        public UIAtlas crystalShopAtlas;

        void Awake()
        {
            presentAPI = this.GetComponent<PresentList>();
            giftAPI = this.GetComponent<FriendGiftList>();
            shopAPI = this.GetComponent<APIPresentShopList>();
            showUnitAPI = this.GetComponent<ShowUnit>();

            // Handlers are given as method-name strings, so these strings must match the private
            // methods below.
            MessageManager.Instance.RegisterListener(new Listener("Present.ChangePage", gameObject, "ChangePage"));
            MessageManager.Instance.RegisterListener(new Listener("Present.ShowErrorMessage", gameObject, "ShowErrorMessage"));
            return;
        }

        void Start()
        {
            // The pool is set up before the coroutine starts, so its group scale is reset before
            // any cell is spawned.
            InitPool();
            StartCoroutine(UpdatePresentList());
            return;
        }
        
        private void InitPool()
        {
            // If no pool has this name, TryGetValue leaves pool null and nothing is rescaled.
            if (PoolManager.Pools.TryGetValue(POOL, out pool))
            {
                pool.group.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Each request is yielded in turn, so each one finishes before the next starts.
        /// RequestUnknownUnitData must come after presentAPI's request because it checks
        /// presentAPI.success.
        /// </summary>
        IEnumerator UpdatePresentList()
        {
            yield return StartCoroutine(this.presentAPI.request());

            yield return StartCoroutine(this.giftAPI.request());

            yield return StartCoroutine(this.shopAPI.request());

            yield return StartCoroutine(RequestUnknownUnitData());

            dataController = new PresentDataController();
            dataController.GetData(PresentDataController.DataType.Present);
            // The present tip count comes from the DataType.Present load, not from a page number.
            presentCountTip.SetCount(dataController.list.Count);
            PresentDataController.PresentCount = dataController.list.Count;

            dataController.GetData(currentPage);
            // StartCoroutine runs GenerateList at once up to its first yield, and GenerateList
            // yields only at its end. So the cells are built from the current page's list before
            // the GetData calls below load other pages.
            StartCoroutine(GenerateList());

            // Pages 1 and 2 are loaded here only to set their count tips and static counts.
            // Afterwards dataController holds page 2's list, whatever currentPage is.
            dataController.GetData(1);
            fpCountTip.SetCount(dataController.list.Count);
            PresentDataController.PresentFPCount = dataController.list.Count;

            dataController.GetData(2);
            incomeCountTip.SetCount(dataController.list.Count);
            PresentDataController.PresentShopCount = dataController.list.Count;
        }

        IEnumerator RequestUnknownUnitData()
        {
            // If the present request failed, no unit lookup is made.
            if (!presentAPI.success)
            {
                yield break;
            }

            // The stored type is a string, so the enum value is cast to int and formatted before
            // it is compared.
            string presentType = ((int)PresentType.Unit).ToString();
            List<string> listUnknownUnitId = new List<string>();
            // The present list is read back from local storage, not from presentAPI.
            DataPresentList presentList = LocalStorage<DataPresentList>.LoadFromJson();

            foreach (DataOnePresent data in presentList.items)
            {
                if (data.present_value_type == presentType)
                {
                    var unitId = data.present_value;

                    // The Contains check removes duplicates, so each unknown id is requested once
                    // even when several presents hold the same unit.
                    if (IsUnknownUnitId(unitId) && !listUnknownUnitId.Contains(unitId))
                    {
                        listUnknownUnitId.Add(unitId);
                    }
                }
            }

            // When every unit is already known, no request is sent and the coroutine just ends.
            if (listUnknownUnitId.Count > 0)
            {
                yield return StartCoroutine(showUnitAPI.request(listUnknownUnitId.ToArray()));
            }
        }

        /// <summary>
        /// An id is unknown only when it is in neither cacheUnit nor masterUnitFriendly.
        /// </summary>
        bool IsUnknownUnitId(string unitId)
        {
            return !(CommCtrl.cacheUnit.IsContains(unitId) || CommCtrl.masterUnitFriendly.isContainUnit(unitId));
        }

        void ShowErrorMessage(Message msg)
        {
            // The dialog callbacks read msgPresentType only on later button presses, so storing it
            // after the dialog opens still gives them this message.
            CheckUnitLimit(msg);
            msgPresentType = msg;
        }

        void CheckUnitLimit(Message msg)
        {
            // 顯示第一視窗
            MessageBox.AtlasSpriteConfirm confirm = new MessageBox.AtlasSpriteConfirm();
            // By default, cancel goes to sc_military_division, and max_unit replaces that with
            // sc_deck. For a MessageValue that matches no case, the content and confirm labels
            // stay unset.
            confirm.uiAtlas = commonAtlas;
            confirm.iconName = "dialog_usual";
            confirm.cancelButtonLabel = Localization.instance.Get("message_to_warehouse");
            confirm.OnCancelButtonClicked = delegate()
            {
                MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_military_division"), null);
            };

            switch (msg.MessageValue)
            {
                case "max_unit":
                {
                    // Shows the overflow: units held minus the unit limit. With 105 units and a
                    // limit of 100, the label gets "5".
                    confirm.contentLabel = string.Format(Localization.instance.Get("sc_present_unit_overload_window_lbl_title"), (CommData.UnitList.unitItems.Count - CommData.MemberMe.item.max_unit_count).ToString());
                    confirm.confirmButtonLabel = Localization.instance.Get("extend_unit_pack");
                    confirm.cancelButtonLabel = Localization.instance.Get("goto_unit_page");
                    confirm.OnCancelButtonClicked = delegate() 
                    {
                        MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_deck"), null);
                    };
                }
                break;
                case "max_weapon":
                {
                    confirm.contentLabel = string.Format(Localization.instance.Get("sc_present_weapon_overload_window_lbl_title"), (CommData.memberEqptAll.getEqptCount(CommTypes.EnumEqptType.Weapon) - CommData.MemberMe.item.max_weapon_count).ToString());
                    confirm.confirmButtonLabel = Localization.instance.Get("crystal_shop_weapon_capacity_extension");
                }
                break;
                case "max_armor":
                {
                    confirm.contentLabel = string.Format(Localization.instance.Get("sc_present_armor_overload_window_lbl_title"), (CommData.memberEqptAll.getEqptCount(CommTypes.EnumEqptType.Armor) - CommData.MemberMe.item.max_armor_count).ToString());
                    confirm.confirmButtonLabel = Localization.instance.Get("crystal_armor_weapon_capacity_extension");
                }
                break;
                case "max_accessory":
                {
                    confirm.contentLabel = string.Format(Localization.instance.Get("sc_present_accessory_overload_window_lbl_title"), (CommData.memberEqptAll.getEqptCount(CommTypes.EnumEqptType.Accessory) - CommData.MemberMe.item.max_accessory_count).ToString());
                    confirm.confirmButtonLabel = Localization.instance.Get("crystal_shop_accessory_capacity_extension");
                }
                break;
            }

            // 鑽石不足時的顯示
            if (CommData.MemberMe.item.diamond < Setting.PRICE_OF_EXTEND_UNIT_LIMIT)
            {
                // The diamond balance is checked once, when this dialog is built, against the unit
                // extension price. Below that price, confirm opens a shortage dialog with routes
                // to the diamond list or the crystal shop instead of the purchase dialog.
                confirm.OnConfirmButtonTweenFinished = delegate()
                {
                    new MessageBox.Confirm()
                    {
                        titleLabel = Localization.instance.Get("msg_not_enough_Diamond_Title"),
                        contentLabel = Localization.instance.Get("msg_not_enough_Diamond_Content"),
                        confirmButtonLabel = Localization.instance.Get("Sc_summon_list_btn_notenough"),
                        cancelButtonLabel = Localization.instance.Get("common_no"),
                        OnConfirmButtonClicked = delegate()
                        {
                            ViewDiamondItemList.ShowDiamondShow(true);
                        },
                        OnCancelButtonClicked = delegate()
                        {
                            MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_crystal_shop"), null);
                        }
                    }.Display();
                };
            }
            else
            {
                // 有鑽石顯示
                confirm.OnConfirmButtonTweenFinished = delegate()
                {
                    // 顯示第二視窗
                    MessageBox.AtlasSpriteConfirm confirm2 = new MessageBox.AtlasSpriteConfirm();
                    // The second dialog is built only after the first dialog's confirm tween
                    // finishes. Its icon, text and request depend on the same MessageValue cases.
                    confirm2.uiAtlas = crystalShopAtlas;

                    switch (msg.MessageValue)
                    {
                        case "max_unit":
                        {
                            confirm2.iconName = "wepon_deck";
                            confirm2.contentLabel = string.Format(Localization.instance.Get("crystal_shop_unit_capacity_extension_confirm_msg"), Setting.PRICE_OF_EXTEND_UNIT_LIMIT.ToString());
                            confirm2.OnConfirmButtonClicked = delegate()
                            {
                                // Each extension request is given ExtendSucceededCallback, which
                                // picks its notice text from msgPresentType.
                                APIExtendUnitCapacity.CreateRequest(ExtendSucceededCallback);
                            };
                        }
                        break;
                        case "max_weapon":
                        {
                            confirm2.iconName = "wepon_shop";
                            confirm2.contentLabel = string.Format(Localization.instance.Get("crystal_shop_weapon_capacity_extension_confirm_msg"), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT.ToString());
                            confirm2.OnConfirmButtonClicked = delegate()
                            {
                                APIExtendWeaponCapacity.CreateRequest(ExtendSucceededCallback);
                            };
                        }
                        break;
                        case "max_armor":
                        {
                            confirm2.iconName = "protecter_shop";
							confirm2.contentLabel = string.Format(Localization.instance.Get("crystal_shop_armor_capacity_extension_confirm_msg"), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT.ToString());
                            confirm2.OnConfirmButtonClicked = delegate()
                            {
                                APIExtendArmorCapacity.CreateRequest(ExtendSucceededCallback);
                            };
                        }
                        break;
                        case "max_accessory":
                        {
                            confirm2.iconName = "ring_shop";
							confirm2.contentLabel = string.Format(Localization.instance.Get("crystal_shop_accessory_capacity_extension_confirm_msg"), Setting.PRICE_OF_EXTEND_EQUIPMENT_LIMIT.ToString());
                            confirm2.OnConfirmButtonClicked = delegate()
                            {
                                APIExtendAccessoryCapacity.CreateRequest(ExtendSucceededCallback);
                            };
                        }
                        break;
                    }

                    confirm2.confirmButtonLabel = Localization.instance.Get("common_yes");
                    confirm2.cancelButtonLabel = Localization.instance.Get("common_no");
                    // Cancelling the purchase reopens the first dialog from the stored message, so
                    // the user goes back to the overflow choice instead of leaving the chain.
                    confirm2.OnCancelButtonTweenFinished = delegate()
                    {
                        CheckUnitLimit(msgPresentType);
                    };

                    confirm2.Display();
                };
            }
            confirm.Display();
        }

        /// <summary>
        /// Picks the success notice text from the stored message's type and shows it for 1 second.
        /// It then clears msgPresentType, which ends the dialog chain.
        /// </summary>
        public IEnumerator ExtendSucceededCallback(ResponseData responseData)
        {
            MessageBox.Notice notice_ = new MessageBox.Notice();

            switch (msgPresentType.MessageValue)
            {
                case "max_unit":
                {
                    notice_.contentLabel = Localization.instance.Get("message_notice_unit_extend");
                }
                break;
                case "max_weapon":
                {
                    notice_.contentLabel = Localization.instance.Get("crystal_shop_weapon_capacity_extension_succeeded_msg");
                }
                break;
                case "max_armor":
                {
                    notice_.contentLabel = Localization.instance.Get("crystal_shop_armor_capacity_extension_succeeded_msg");
                }
                break;
                case "max_accessory":
                {
                    notice_.contentLabel = Localization.instance.Get("crystal_shop_accessory_capacity_extension_succeeded_msg");
                }
                break;
            }
			notice_.duringTime = 1f;

            notice_.Display();

            msgPresentType = null;

            yield break;
        }

        public IEnumerator WaitToCheckUnitLimit()
        {
            // Waits 0.8 seconds, then reopens the overflow dialog for the stored message.
            yield return new WaitForSeconds(0.8f);
            CheckUnitLimit(msgPresentType);
        }

        private void ChangePage(Message msg)
        {
            // The page number arrives as a string; a non-numeric value makes Int32.Parse throw
            // FormatException.
            int newPage = Int32.Parse(msg.MessageValue);

            // Choosing the page already shown does nothing, so the cells are not respawned.
            if (newPage == currentPage)
            {
                return;
            }

            currentPage = newPage;
            dataController.GetData(currentPage);
            // A page outside 0 to 2 still loads data and rebuilds the list, but updates no count
            // tip.
            if (newPage == 0)
            {
                presentCountTip.SetCount(dataController.list.Count);
                PresentDataController.PresentCount = dataController.list.Count;
            }
            else if (newPage == 1)
            {
                fpCountTip.SetCount(dataController.list.Count);
                PresentDataController.PresentFPCount = dataController.list.Count;
            }
            else if (newPage == 2)
            {
                incomeCountTip.SetCount(dataController.list.Count);
                PresentDataController.PresentShopCount = dataController.list.Count;
            }
            StartCoroutine(GenerateList());
        }

        private IEnumerator GenerateList()
        {
            // Each despawned cell is moved under the pool's transform, which takes it out of the
            // grid. That drop in childCount is what ends this loop.
            while (listGrid.transform.childCount > 0)
            {
                Transform child = listGrid.transform.GetChild(0);
                PoolManager.Pools[POOL].Despawn(child);
                child.transform.parent = PoolManager.Pools[POOL].transform;
            }

            foreach (ContentData item in dataController.list)
            {
                // The cell is spawned under the grid, parented to it again and given scale one, so
                // it lays out at normal size.
                Transform goListTransform = PoolManager.Pools[POOL].Spawn(LIST_CELL, listGrid.transform);
                goListTransform.transform.parent = listGrid.transform;
                goListTransform.transform.localScale = Vector3.one;

                PresentListContent handler = goListTransform.GetComponent<PresentListContent>();
                UIDragCamera drag = goListTransform.GetComponent<UIDragCamera>();

                // Linking the cell to the list camera lets a drag that starts on the row scroll
                // the list.
                drag.draggableCamera = listCamera;

                handler.Init(item);
            }

            // The grid is laid out once, after all cells have been added.
            listGrid.Reposition();
            // With fewer than 5 rows the drag scale is zero, so the list cannot scroll; otherwise
            // it scrolls only vertically. For example, 4 rows give Vector2.zero and 5 rows give
            // Vector2.up.
            this.listCamera.scale = (this.listGrid.transform.childCount < 5) ? Vector2.zero : Vector2.up;

            yield break;
        }
    }
}
