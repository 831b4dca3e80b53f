/*
 * Cost panel for the summon confirm window. On top of the base cost logic, it shows the lottery's
 * description tinted by currency, passes the lottery to the summon button handler and loads the
 * title texture. It also shows or hides itself on "Summon.SetActive".
 */
using UnityEngine;
using System.Collections.Generic;

public class SummonConfirmCostContentHandler : SummonCostContentHandler
{
    public UILabel description;
    public SummonButtonMessageHandler summonButtonHandler;
    public GachaUITextureLoader titleTextureLoader;

    private Dictionary<Constants.MoneyType, Color32> descriptionColor = new Dictionary<Constants.MoneyType, Color32>()
    {
        {Constants.MoneyType.Coin, new Color32(255, 255, 255, 255)},
        {Constants.MoneyType.Diamond, new Color32(255, 222, 36, 255)},
    };

    /// <summary>
    /// This override does not call the base OnAwake, so it repeats the base's two registrations and
    /// component lookups and adds the SetActive listener.
    /// </summary>
    protected override void OnAwake()
    {
        Messenger.RegisterListener(new Listener("Summon.UpdateSummonContent", gameObject, "updateCost"));
        Messenger.RegisterListener(new Listener("Summon.RefreshCostContent", gameObject, "refreshCostContect"));
        Messenger.RegisterListener(new Listener("Summon.SetActive", gameObject, "setActive"));

        dataMemberMe = CommData.MemberMe;
        summonButtonMsgHandler = summonButton.gameObject.GetComponent<ButtonMessageHandler>();
        summonButtonLabel = summonButton.GetComponentInChildren<UILabel>();
    }

	protected override void updateCost(ObjectMessage objMsg)
	{
		base.updateCost(objMsg);
        DataLotteryList.DataLottery data = (DataLotteryList.DataLottery)objMsg.obj;
		description.text = data.description;
        // Only Coin and Diamond have a color here; any other exchange_item_type throws
        // KeyNotFoundException.
        description.color = descriptionColor[(Constants.MoneyType)data.exchange_item_type];
		
		summonButtonHandler.dataLottery = data;
        StartCoroutine(titleTextureLoader.setTexture(data.unit_lottery_box_id));
	}

	private void setActive(Message m)
	{
		// bool.Parse accepts "true" or "false" in any letter case; any other text throws.
		bool value = bool.Parse(m.MessageValue);
		this.gameObject.SetActive(value);
	}
}
