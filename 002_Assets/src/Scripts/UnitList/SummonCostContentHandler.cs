/*
 * Keeps the summon cost panel in step with the selected lottery and the player's money.
 * "Summon.UpdateSummonContent" stores a new lottery, and "Summon.RefreshCostContent" redraws the
 * current one. Both paths run updateCostContect, which reads the latest CommData.MemberMe,
 * compares the coin or diamond balance with the cost, and sets the labels, the not-enough notice
 * and the summon button's message and text.
 */
using UnityEngine;

public class SummonCostContentHandler : MessageBehaviour
{
    public MoneyTypeLabelHandler costMoneyTypeHandler;
    public MoneyTypeLabelHandler currentMoneyTypeHandler;
    public MoneyTypeLabelHandler notEnoughMoneyTypeHandler;
    public UILabel summonCost;
    public UILabel currentMoney;
    public GameObject moneyNotEnough;
    public UILabel labelMoneyNotEnough;
    public UIButton summonButton;
    public bool disableButtonIfMoneyNotEnough;

	/// <summary>
	/// These fields are shared with SummonConfirmCostContentHandler, whose own OnAwake fills them.
	/// </summary>
	protected ButtonMessageHandler summonButtonMsgHandler;
	protected UILabel summonButtonLabel;
    protected DataMemberMe dataMemberMe;
    protected DataLotteryList.DataLottery dataLottery;

    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("Summon.UpdateSummonContent", gameObject, "updateCost"));
        Messenger.RegisterListener(new Listener("Summon.RefreshCostContent", gameObject, "refreshCostContect"));

        dataMemberMe = CommData.MemberMe;
        summonButtonMsgHandler = summonButton.gameObject.GetComponent<ButtonMessageHandler>();
        summonButtonLabel = summonButton.GetComponentInChildren<UILabel>();
    }

    /// <summary>
    /// This needs a lottery from an earlier updateCost, because dataLottery is null until then.
    /// </summary>
    private void refreshCostContect(Message m)
    {
        updateCostContect();
    }
    
    protected virtual void updateCost(ObjectMessage objMsg)
    {
        dataLottery = (DataLotteryList.DataLottery)objMsg.obj;

        updateCostContect();
    }

    private void updateCostContect()
    {
        // The button is re-enabled on every update, so a coin shortfall from an earlier lottery
        // does not leave it disabled.
        summonButton.isEnabled = true;
        summonCost.text = dataLottery.exchange_item_count.ToString();
        Constants.MoneyType moneyType = (Constants.MoneyType)dataLottery.exchange_item_type;
        // Re-read on each update, so a refresh after a purchase uses the current balance.
        dataMemberMe = CommData.MemberMe;
        int money = 0;

        if (moneyType == Constants.MoneyType.Diamond)
        {
            currentMoney.text = dataMemberMe.item.diamond.ToString();
            money = dataMemberMe.item.diamond;
        }
        else if (moneyType == Constants.MoneyType.Coin)
        {
            currentMoney.text = dataMemberMe.item.coin.ToString();
            money = dataMemberMe.item.coin;
        }
        else
        {
            // For any other currency, money stays 0, so any positive cost counts as not enough.
            Debug.LogWarning(moneyType + " is not supported by MoneyTypeLabelHandler.");
        }

        // For example, a cost of 300 with 250 coins is not enough, while exactly 300 coins is
        // enough because the check uses >=.
        bool enough = money >= dataLottery.exchange_item_count;

        if (!enough) {
            labelMoneyNotEnough.text = string.Format(Localization.instance.Get("sc_summon_msg_not_enough"), MoneyTypeLabelHandler.GetMoneyLabel(moneyType));
        }
        moneyNotEnough.SetActive(!enough);
        costMoneyTypeHandler.setMoneyLabel(moneyType);
        currentMoneyTypeHandler.setMoneyLabel(moneyType);
        
        // The default message is set first and may be overridden twice: full unit capacity
        // switches it to the over-capacity message, and a diamond shortfall later switches it to
        // the diamond shop.
        if (summonButtonMsgHandler != null) {
            summonButtonMsgHandler.messageName = "Summon.DisplaySummonConfirmWindow";
        }
        if (dataMemberMe.item.isUnitCapacityFull && summonButtonMsgHandler != null) {
            summonButtonMsgHandler.messageName = "UnitList.DisplayOverMaxUnitCapacity";
            summonButtonMsgHandler.messageValue = "true";
        }
        summonButtonLabel.text = Localization.instance.Get("Sc_summon_list_btn_def");

        // A coin shortfall disables and greys the button. A diamond shortfall keeps the button
        // enabled but points it at the diamond shop with the "not enough" label.
        if (!enough) {
            if (moneyType == Constants.MoneyType.Coin) {
                summonButton.isEnabled = false;
                summonButton.UpdateColor(false, true);
            }
            else if (moneyType == Constants.MoneyType.Diamond) {
                if (summonButtonMsgHandler != null) {
                    summonButtonMsgHandler.messageName = "DiamondShop.DisplayDiamondSellingList";
                }
                summonButtonLabel.text = Localization.instance.Get("Sc_summon_list_btn_notenough");
            }
            var luCombine = this.moneyNotEnough.GetComponent<UILabelCombine>();
			if (luCombine != null) {
			}
        }

        // Sent at the end of every update, whether or not the money is enough.
        Messenger.SendToListeners(new Message("Summon.DisplaySummonCost", "true"), null);
    }
}
