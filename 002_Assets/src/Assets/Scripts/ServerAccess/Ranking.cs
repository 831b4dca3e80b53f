/*
 * Fetches PVP ranking pages and saves them locally. prepare must set the ranking type and content
 * type first, because getURL and saveResponse both read them; they default to PVP and WEEK_PREV.
 * Each argument passed to sendRequest must be a ReqData, and each becomes one form field. After
 * saving, "Ranking.IGotRankingContent" is sent with the content type.
 */
using UnityEngine;
using System.Collections;

namespace Velnelix.ServerAccess
{
	public class Ranking : BaseRequest
	{
	// Enumeration
	public enum RANKING_CONTENT_TYPE
	{
		WEEK_PREV,
		WEEK_CURR,
		FRIEND,
		ALL,
		MAX
	}

	public class RANKING_TAB_TYPE
	{
		public const int WEEKLY = 0;
		public const int FRIEND = 1;
		public const int ALL    = 2;
	}
		
	// Instance Fields
	public RANKING_TYPE rankingType;
	public RANKING_CONTENT_TYPE rankingContentType;

	public class ReqData {
		public string Name;
		public string Val;
	}

		public Ranking ()
		{
		}

		public enum RANKING_TYPE {
			PVP,
			GUILD,
		}

		public void prepare(RANKING_TYPE r, RANKING_CONTENT_TYPE rc)
		{
			rankingType = r;
			rankingContentType = rc;
		}

		/// <summary>
		/// Both weekly content types share one URL, so only the form fields can tell them apart;
		/// any content type not listed throws.
		/// </summary>
		private string getURL()
		{
			string url;

			if(rankingType == RANKING_TYPE.PVP)
			{
				switch(rankingContentType)
				{
					case RANKING_CONTENT_TYPE.ALL:
						url = Velnelix.Settings.URL.RANKING_PVP_TOTAL;
						break;
					case RANKING_CONTENT_TYPE.FRIEND:
						url = Velnelix.Settings.URL.RANKING_PVP_FRIEND;
						break;
					case RANKING_CONTENT_TYPE.WEEK_PREV:
					case RANKING_CONTENT_TYPE.WEEK_CURR:
						url = Velnelix.Settings.URL.RANKING_PVP_WEEKLY;
						break;
					default:
						throw new System.Exception("Whats???");
				}
			}
			else if(rankingType == RANKING_TYPE.GUILD)
			{
				throw new System.Exception("Not Yet");
			}
			else
			{
				throw new System.Exception("What's Up?");
			}

			return url;
		}

		protected override IEnumerator sendRequest(params object[] para)
		{
			WWWForm param = null;

			// With no arguments the form stays null.
			if(para != null && 0 < para.Length) {
				param = new WWWForm();
				foreach(object data in para) {
					ReqData rdata = (ReqData)data;
					param.AddField(rdata.Name, rdata.Val);
				}
			}

			initRequest(getURL(), param, 40);
			yield return StartCoroutine(wwwRequest());
		}

		/// <summary>
		/// FRIEND and ALL are both stored under the DataRanking key, and both weekly types under
		/// DataWeeklyRanking.
		/// </summary>
		private void saveResponse(ResponseData resData) {
			switch(rankingContentType) {

				case RANKING_CONTENT_TYPE.FRIEND:
				case RANKING_CONTENT_TYPE.ALL:
					resData.save(LocalStorage<DataRanking>.StorageKey);
					break;

				case RANKING_CONTENT_TYPE.WEEK_PREV:
				case RANKING_CONTENT_TYPE.WEEK_CURR:
					resData.save(LocalStorage<DataWeeklyRanking>.StorageKey);
					break;

				default:
					throw new System.Exception("Whats???");
			}
		}

		protected override void succeedCallBack(ResponseData responseData)
		{
			saveResponse(responseData);

			Messenger.SendToListeners(new ObjectMessage("Ranking.IGotRankingContent",
				string.Empty, rankingContentType), null);
		}
	}
}
