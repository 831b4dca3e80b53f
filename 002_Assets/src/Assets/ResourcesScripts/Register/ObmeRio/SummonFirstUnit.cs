/*
 * Plays the first-summon effect for RegisterData.firstUnit. It stops the BGM, builds a lottery
 * marked as using diamonds, and hands a one-unit list to GachaEffectControl. ExtendAction returns
 * at once. The flow step ends only when OnSummonFinished runs, sends the AdStorePlugin "account"
 * event and calls Finished.
 */
using static DataUnitList;
using System.Collections;
using UnityEngine;

namespace ObmeRio.Register {
    /// <summary>
    /// 初回召喚
    /// </summary>
    public class SummonFirstUnit : ObmeRioFlow {
        protected override IEnumerator ExtendAction() {
            //音楽を止める
            MessageManager.Instance.SendToListeners(
                new Message("AudioCenter.StopBGM", string.Empty),
                null);
            DataLotteryList.DataLottery lottery =
                new DataLotteryList.DataLottery();
            //召喚念のためにダイアモンド指定
            lottery.exchange_item_type =
                (int)Constants.MoneyType.Diamond;
            DataUnitItem[] gachaUnitList = { RegisterData.firstUnit };
            GachaEffectControl.CreateGachaEffectControl(
                gachaUnitList,
                lottery,
                OnSummonFinished);
            yield break;
        }

        private void OnSummonFinished() {
            Debug.LogWarning("summon finished !");
            AdStorePlugin.doEvent(
                "YOUR_ADSTORE_APP_ID",
                "YOUR_ADSTORE_CV_ID",
                "account");
            Finished();
        }
    }
}
