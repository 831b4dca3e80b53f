/*
 * Top-level view of the summon screen. It forwards button presses to public callbacks and redraws
 * the buttons and the balance for the current lottery. Callers first call SetLottery to store the
 * lottery and its money type, then UpdateInfo. UpdateInfo sets the money icons, the sprite names,
 * the ten-pull label, the income and detail button visibility, and the member's balance. The
 * language flag is read once in Awake and reused in every sprite name.
 */
using System;
using UnityEngine;
using Velnelix.ServerResponse;

namespace Summon {
    /// <summary>
    /// Summon画面のビュートップのクラス
    /// </summary>
    public class SummonLotteryView : MonoBehaviour {
        public GameObject oneGachaButton;
        public GameObject tenGachaButton;
        public GameObject backButton;
        public GameObject incomeButton;
        public GameObject detailButton;
        public GameObject moneyTypeCoin;
        public GameObject moneyTypeDiamond;
        public GameObject leftTip;
        public GameObject rightTip;
        public UILabel memberMoneyLabel;
        /// <summary>
        /// Backボタンが押されたときのコールバック
        /// </summary>
        public System.Action OnBackClicked;
        /// <summary>
        /// ガチャボタンが押されたときのコールバック
        /// </summary>
        public System.Action<EnumPurchase, DataLotteryList.DataLottery> OnPurchesButtonClicked;
        /// <summary>
        /// 左右移動
        /// </summary>
        public System.Action<EnumDirection> OnRequestMove;
        /// <summary>
        /// ガチャ詳細を表示する
        /// </summary>
        public System.Action<int> OnDisplayDetail;
        /// <summary>
        /// ガチャタイプ
        /// </summary>
        private Constants.MoneyType moneyType;
        /// <summary>
        /// 言語フラグキャッシュ
        /// </summary>
        private string langFlag;
        /// <summary>
        /// 現在表示しているガチャ
        /// </summary>
        private DataLotteryList.DataLottery currentLottery;


        void Awake() {
            UIEventListener.Get(backButton).onClick = OnBackButtonClicked;
            UIEventListener.Get(oneGachaButton).onClick = go
                => OnGachaButtonClicked(EnumPurchase.One);
            UIEventListener.Get(tenGachaButton).onClick = go
                => OnGachaButtonClicked(EnumPurchase.Pack);
            UIEventListener.Get(detailButton).onClick = OnDetailButtonClicked;
            // The income button opens the diamond shop directly rather than going through a
            // callback.
            UIEventListener.Get(incomeButton).onClick = go
                => ViewDiamondItemList.ShowDiamondShow(false, null);
            UIEventListener.Get(leftTip).onClick = OnLeftButtonClicked;
            UIEventListener.Get(rightTip).onClick = OnRightButtonClicked;
            langFlag = "lang_flag".Localize();
        }
        #region event handler
        private void OnBackButtonClicked(
            GameObject go) {
            if(OnBackClicked != null) {
                OnBackClicked();
            }
        }

        private void OnLeftButtonClicked(
            GameObject go) {
            if(OnRequestMove != null) {
                OnRequestMove(EnumDirection.Left);
            }
        }
        private void OnRightButtonClicked(
            GameObject go) {
            if(OnRequestMove != null) {
                OnRequestMove(EnumDirection.Right);
            }
        }
        /// <summary>
        /// Reports the box ID of the lottery last passed to SetLottery.
        /// </summary>
        private void OnDetailButtonClicked(
            GameObject go) {
            if(OnDisplayDetail != null) {
                OnDisplayDetail(currentLottery.unit_lottery_box_id);
            }
        }

        /// <summary>
        /// Passes the purchase type together with the lottery last passed to SetLottery.
        /// </summary>
        private void OnGachaButtonClicked(
            EnumPurchase purchaseType) {
            if(OnPurchesButtonClicked != null) {
                OnPurchesButtonClicked(purchaseType, currentLottery);
            }

        }
        #endregion event handler

        /// <summary>
        /// exchange_item_type is turned into a MoneyType with Enum.ToObject. That call also accepts
        /// values with no named member. Such a value falls to the default branches below: empty
        /// sprite names, an empty ten-pull label and no balance update.
        /// </summary>
        public void SetLottery(DataLotteryList.DataLottery data) {
            currentLottery = data;
            moneyType = (Constants.MoneyType)Enum.ToObject(
                typeof(Constants.MoneyType),
                data.exchange_item_type);
        }

        public void UpdateInfo() {
            SettingButton();
            SettingMemberInfo();
        }

        /// <summary>
        /// Both shows both tips and Left or Right shows only that side. Any other value hides both.
        /// </summary>
        public void ChangeDirectionTip(EnumDirection dir) {
            leftTip.SetActive(
                dir == EnumDirection.Both || dir == EnumDirection.Left);
            rightTip.SetActive(
                dir == EnumDirection.Both || dir == EnumDirection.Right);
        }

        #region utility
        /// <summary>
        /// ボタンの設定を行う。
        /// </summary>
        private void SettingButton() {
            // The income button shows only for diamond lotteries.
            incomeButton.SetActive(moneyType == Constants.MoneyType.Diamond);
            SetButtonMoneyType(oneGachaButton, OneButtonSpriteName);
            SetButtonMoneyType(tenGachaButton, TenButtonSpriteName);
            SetTenButtonLabel();
            //詳細ボタンはhtmlのURLがあるものだけ表示する
            detailButton.SetActive(
                LotteryDetailList.detailURL.ContainsKey(currentLottery.unit_lottery_box_id));
        }

        /// <summary>
        /// Each purchase button must carry a BtnSummonMoneyIconHandler, which receives the money
        /// type and the sprite name chosen below.
        /// </summary>
        private void SetButtonMoneyType(
            GameObject go,
            string spriteName) {
            //通貨タイプを設定
            var iconhandler = go.GetComponent<BtnSummonMoneyIconHandler>();
            iconhandler.SetMoneyIcon(moneyType, spriteName);
        }

        /// <summary>
        /// ガチャタイプによってSpriteを返します。
        /// </summary>
        /// <value></value>
        string OneButtonSpriteName {
            // Diamond gives "crystal_5_" and Coin gives "fp_200_", each followed by the cached
            // language flag. Any other type gives an empty name.
            get {
                switch(moneyType) {
                    case Constants.MoneyType.Diamond:
                        return "crystal_5_" + langFlag;
                    case Constants.MoneyType.Coin:
                        return "fp_200_" + langFlag;
                }
                return string.Empty;
            }
        }

        string TenButtonSpriteName {
            // Same choice as the single button, with "crystal_50_" and "fp_2000_".
            get {
                switch(moneyType) {
                    case Constants.MoneyType.Diamond:
                        return "crystal_50_" + langFlag;
                    case Constants.MoneyType.Coin:
                        return "fp_2000_" + langFlag;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The pack button reads "eleventime" for diamonds and "tentime" for coins. The text goes
        /// on the first UILabel under the button, if there is one.
        /// </summary>
        private void SetTenButtonLabel() {
            string label = string.Empty;
            switch((Constants.MoneyType)moneyType) {
                case Constants.MoneyType.Diamond:
                    label = Localization.instance.Get("summon_gacha_eleventime_button_name");
                    break;
                case Constants.MoneyType.Coin:
                    label = Localization.instance.Get("summon_gacha_tentime_button_name");
                    break;
                default:
                    label = string.Empty;
                    break;
            }
            var lb = tenGachaButton.GetComponentInChildren<UILabel>();
            if(lb != null) {
                lb.text = label;
            }
        }

        /// <summary>
        /// プレイヤーの情報の設定を行う。
        /// 最初はプレイヤー情報が無く表示されてる間に
        /// 取得しに行くが表示上の問題は無い
        /// </summary>
        private void SettingMemberInfo() {
            // For other money types, both money icons and the balance label keep their previous
            // state.
            switch((Constants.MoneyType)moneyType) {
                case Constants.MoneyType.Diamond:
                    SetMemberDiamond();
                    break;
                case Constants.MoneyType.Coin:
                    SetMemberCoin();
                    break;
            }
        }
        private void SetMemberDiamond() {
            moneyTypeCoin.SetActive(false);
            moneyTypeDiamond.SetActive(true);
            // The balance is read from CommData.MemberMe when this runs. It changes on screen only
            // when UpdateInfo is called again.
            memberMoneyLabel.text = CommData.MemberMe.item.diamond.ToString();
        }
        private void SetMemberCoin() {
            moneyTypeCoin.SetActive(true);
            moneyTypeDiamond.SetActive(false);
            memberMoneyLabel.text = CommData.MemberMe.item.coin.ToString();
        }
        #endregion
    }
}
