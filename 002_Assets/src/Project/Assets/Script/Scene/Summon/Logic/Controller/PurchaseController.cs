/*
 * Runs the purchase flow behind the summon buy button, from the checks to the server request and
 * the local balance update. Execute stores the draw type and lottery and works out the cost. It
 * then checks the player's money and then free unit space, and shows either a shortage dialog, a
 * unit-capacity dialog or a confirm dialog. Confirming starts one of the two draw requests. Their
 * success and fail callbacks, wired in Awake, either deduct the stored cost or show an error
 * notice. All steps read the shared moneyType and coin fields set by the latest Execute call.
 */
using UnityEngine;
using Velnelix.ServerAccess;

namespace Summon
{
    public class PurchaseController : MonoBehaviour
    {
        // 구입하기 버튼에 대한 구매와 관련된 동작을 담당한다.

        public UIAtlas summonAtlas;

        /// <summary>
        /// Single-draw request; its callbacks are assigned in Awake, so this must be set before the
        /// component wakes.
        /// </summary>
        public MemberLotteryDrawBox api_memberLotteryDrawBox;
        public MemberLotteryDrawBoxPack api_memberLotteryDrawBoxPack;

        /// <summary>
        /// Set by Execute and read later by ExecutePurchase when the dialog is confirmed, so a
        /// second Execute before confirmation replaces the pending purchase.
        /// </summary>
        DataLotteryList.DataLottery lottery = null;
        EnumPurchase type;
        Constants.MoneyType moneyType;
        int coin;


        #region MonoBehaviour functions

        /// <summary>
        /// Both request components report to the same handlers; the cost deducted on success comes
        /// from the fields, not from which request finished.
        /// </summary>
        void Awake()
        {
            api_memberLotteryDrawBox.OnSuccess = OnPurchaseSuccess;
            api_memberLotteryDrawBoxPack.OnSuccess = OnPurchaseSuccess;
            api_memberLotteryDrawBox.OnFail = OnPurchaseFail;
            api_memberLotteryDrawBoxPack.OnFail = OnPurchaseFail;
        }

        #endregion


        public void Execute(EnumPurchase _type, DataLotteryList.DataLottery _lottery)
        {
            type = _type;
            lottery = _lottery;

            // 구입에 필요한 변수들을 미리 지정해줍니다.
            moneyType = (Constants.MoneyType)lottery.exchange_item_type;
            // A pack costs ten times the single price. For example, an exchange_item_count of 300
            // gives a coin of 300 for One and 3000 for Pack.
            coin = type == EnumPurchase.One ? lottery.exchange_item_count : (lottery.exchange_item_count * 10);

            // 가지고 있는 돈을 기준으로 처리 프로세스를 나눕니다.
            if (!CheckPossessionMoney())
            {
                // Money is checked before unit space, so a player short on both only sees the
                // shortage message.
                DisplayInadequateMessage();
                return;
            }

            // Runs only when the player can afford the draw.
            if (!CheckPossessionUnit())
            {
                DisplaySummonUnitOverloadMsg();
                return;
            }

            // Nothing is sent yet; the request starts only from this dialog's confirm callback.
            DisplayConfirmMessage();
        }


        //소지유닛 초과 경고창을 출력합니다.
        void DisplaySummonUnitOverloadMsg()
        {
            // Confirm opens the unit capacity extension purchase. Cancel asks for a scene change
            // to the deck scene.
            new MessageBox.ShopConfirm
            {
                titleLabel              = Localization.instance.Get("Sc_quest_story_expand_unit_capacity_Title"),
                confirmButtonLabel      = Localization.instance.Get("Sc_quest_story_expand_unit_capacity_Confirm"),
                cancelButtonLabel       = Localization.instance.Get("Sc_quest_story_expand_unit_capacity_Cancel"),
                contentLabel            = Localization.instance.Get("Sc_summon_expand_unit_capacity_Content"),
                OnConfirmButtonClicked  = () => { ShoppingMall.Buy(Mall.ShopType.ExtendUnitCapacity, false); },
                OnCancelButtonClicked   = () => { MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_deck")); },
                iconName                = "wepon_deck"
            }.Display();
        }


        // 현재 거래로 필요한 만큼 돈을 가지고 있는지 검사합니다.
        bool CheckPossessionMoney()
        {
            // Any money type other than Diamond or Coin counts as unaffordable.
            switch (moneyType)
            {
                case Constants.MoneyType.Diamond:      return CommData.MemberMe.item.diamond >= coin;
                case Constants.MoneyType.Coin:         return CommData.MemberMe.item.coin    >= coin;
                default:                               return false;
            }
        }

        //소지유닛 초과인지를 체크
        bool CheckPossessionUnit()
        {
            // Strictly less than: with 100 units and a max_unit_count of 100 the result is false,
            // and the overload dialog appears.
            return CommData.UnitList.unitItems.Count < CommData.MemberMe.item.max_unit_count;
        }


        /// <summary>
        /// Types other than Diamond and Coin fall through with no dialog, so Execute returns
        /// silently for them.
        /// </summary>
        void DisplayInadequateMessage()
        {
            switch (moneyType)
            {
                case Constants.MoneyType.Diamond:      DisplayInadequateDiamond();     break;
                case Constants.MoneyType.Coin:         DisplayInadequateCoin();        break;
            }
        }

        // 크리스탈이 부족할 때에 출력하는 메시지
        protected void DisplayInadequateDiamond()
        {
            // Confirm opens the diamond shop list.
            new MessageBox.Confirm
            {
                titleLabel          = Localization.instance.Get("msg_not_enough_Diamond_Title"),
                contentLabel        = Localization.instance.Get("msg_not_enough_Diamond_Content"),
                confirmButtonLabel  = Localization.instance.Get("Sc_summon_list_btn_notenough"),
                cancelButtonLabel   = Localization.instance.Get("common_no"),
                OnConfirmButtonClicked = () => ViewDiamondItemList.ShowDiamondShow (false),
            }.Display();
        }

        // 우정pt가 부족할 때에 출력하는 메시지
        protected void DisplayInadequateCoin()
        {
            DisplayNoticeMessage(StringExtension.Localize("not_enough_friendPoint"));
        }


        /// <summary>
        /// The icon shows the price, and confirming calls ExecutePurchase.
        /// </summary>
        void DisplayConfirmMessage()
        {
            new MessageBox.AtlasSpriteConfirm
            {
                titleLabel = StringExtension.Localize("sc_summon_point_warning_title"),
                contentLabel = StringExtension.Localize("sc_summon_point_warning_content"),
                iconName = AtlasSpriteName(),
                uiAtlas = summonAtlas,
                OnConfirmButtonClicked = ExecutePurchase
            }.Display();
        }

        /// <summary>
        /// Builds a sprite name from the cost and the localized language flag. For example, Diamond
        /// with a coin of 3000 gives "crystal_3000_" followed by the lang_flag value.
        /// </summary>
        string AtlasSpriteName()
        {string name = string.Empty;

            switch (moneyType)
            {
                case Constants.MoneyType.Diamond:      name = "crystal_{0}_{1}";       break;
                case Constants.MoneyType.Coin:         name = "fp_{0}_{1}";            break;
            }

            return string.Format(name, coin, Localization.instance.Get ("lang_flag"));
        }

        #region purchase

        // 실질적으로 구입을 요청합니다.
        void ExecutePurchase()
        {
            // Shows the connecting dialog before the request; OnPurchaseFail hides it again.
            MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "true"));

            switch (type)
            {
                case EnumPurchase.One:
                    StartCoroutine(api_memberLotteryDrawBox.request(lottery));
                    break;
                case EnumPurchase.Pack:
                    StartCoroutine(api_memberLotteryDrawBoxPack.request(lottery));
                    break;

                default: break;
            }
        }

        /// <summary>
        /// Subtracts the cost computed in Execute from the matching balance on CommCtrl.memberMe.
        /// </summary>
        void OnPurchaseSuccess()
        {
            switch (moneyType)
            {
                case Constants.MoneyType.Diamond:   CommCtrl.memberMe.diamond -= coin;   break;
                case Constants.MoneyType.Coin:      CommCtrl.memberMe.coin -= coin;      break;
            }
        }


        /// <summary>
        /// Hides the connecting dialog, then shows a two-second error notice.
        /// </summary>
        void OnPurchaseFail()
        {
            MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog", "false"));
            DisplayNoticeMessage(StringExtension.Localize("notice_gacha_error"));
        }

        #endregion

        /// <summary>
        /// A timed notice lasting 2 seconds, used for the coin shortage and request errors.
        /// </summary>
        void DisplayNoticeMessage(string message)
        {
            new MessageBox.Notice
            {
                contentLabel = message,
                duringTime = 2.0f
            }.Display();
        }
    }
}
