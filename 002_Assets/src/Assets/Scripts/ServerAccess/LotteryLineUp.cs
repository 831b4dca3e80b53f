/*
 * Fetches the line-up for one lottery index and adds its items to Summon.DataSummon.lineUpData
 * under that index.
 */
using UnityEngine;
using System.Collections;

namespace Velnelix.ServerAccess
{
	public class LotteryLineUp : BaseRequest{

		string lotteryIndex;


		public LotteryLineUp () {

		}

		public static void CreateRequest(string lotteryIndex_){

		}

		protected override IEnumerator sendRequest(params object[] args){

			lotteryIndex = args[0].ToString();
			initRequest(Velnelix.Settings.URL.getLOTTERY_LINE_UP(lotteryIndex),null,40);
			yield return StartCoroutine(wwwRequest());
		}


		protected override void succeedCallBack(ResponseData responseData)
		{
			DataLotteryLineupList json = JsonTools.jsonToObj<DataLotteryLineupList>(responseData.json);

			// The index must parse as an int here, although it reached the URL as a string.
			Summon.DataSummon.lineUpData.Add(int.Parse(lotteryIndex), json.items); 
		}
	}
}
