/*
 * One lottery entry in the summon list. setLotteryData stores the lottery and loads its banner
 * into the loader on the child named "Gacha Banner". For the entry that starts selected, it first
 * scrolls the panel to lotteryListIndex and broadcasts the lottery to the cost panels.
 * centerOnChildCallBack saves the index to PlayerPrefs only when setIndex is true.
 */
using UnityEngine;
using System.Collections;

public class SummonContentHandler : MessageBehaviour
{
    private UIPanel uiPanel;
    private TweenAlpha tweenAlpha;
    private GachaUITextureLoader gachaImageLoader;
    private DataLotteryList.DataLottery dataLottery;
    public int lotteryListIndex;

    protected override void OnAwake()
    {
        // Throws during awake if there is no child named "Gacha Banner".
        gachaImageLoader = transform.Find("Gacha Banner").GetComponent<GachaUITextureLoader>();
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("Summon.UpdateSummonContent", gameObject);
    }

    private void centerOnChildCallBack (bool setIndex = true)
	{
        Messenger.SendToListeners(new ObjectMessage("Summon.UpdateSummonContent", dataLottery), null);
        Messenger.SendToListeners(new Message("Summon.DisplaySummonCost", "true"), null);
        if( setIndex ){
            PlayerPrefs.SetInt("SelectedLotteryIndex", lotteryListIndex);
        }
	}

	public IEnumerator setLotteryData(DataLotteryList.DataLottery data, bool initialCostContent)
	{
        dataLottery = data;

        if ( initialCostContent ){
            Messenger.SendToListeners(new Message("Summon.InitSummonSelected", this.lotteryListIndex.ToString()), null);
            // Passing false leaves the saved PlayerPrefs index unchanged for the initial
            // selection.
            this.centerOnChildCallBack(false);
        }

        // The caller's coroutine finishes only after the banner texture coroutine has finished.
        yield return StartCoroutine(gachaImageLoader.setTexture(dataLottery.unit_lottery_box_id));
    }
}
