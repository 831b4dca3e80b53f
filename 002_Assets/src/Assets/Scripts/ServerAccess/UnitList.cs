/*
 * Fetches the player's units in one of two modes, chosen per request and kept in callbackOnSuccess
 * for the success handler. With no arguments the whole list is rebuilt: each unit starts from a
 * copy of its cached detail when one exists and takes every DataUnitLite field by name. Each unit
 * also gets a skill level from skill_exp and rarity, and the new list is saved and becomes
 * CommData.UnitList. With member unit ids as arguments, only matching units already in the list
 * are updated in place.
 */
using Velnelix.ServerResponse;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Velnelix.ServerAccess
{
	public class UnitList : BaseRequest, IDownloadQueue
	{
		protected Action<List<DataUnitLite>> callbackOnSuccess;

		public UnitList() {
		}

		public IEnumerator StartDownload() {
			yield return StartCoroutine(request(null));
		}

		protected override IEnumerator sendRequest(params object[] para) {

			WWWForm wwwForm = null;
			if (para != null && para.Length > 0) {
				callbackOnSuccess = UpdateUnitData;
				wwwForm = new WWWForm();
				// Every argument must be a string, or the foreach cast throws.
				foreach (string memberUnitId in para) {
					wwwForm.AddField("member_unit_id", memberUnitId);
				}
			}
			else {
				callbackOnSuccess = RefreshList;
			}

			initRequest(Velnelix.Settings.URL.getMEMBER_LIST(), wwwForm, 40f);
			yield return StartCoroutine(wwwRequest());
		}

		protected override void succeedCallBack(ResponseData responseData) {
			JObject jObject = JObject.Parse(responseData.json);

			List<DataUnitLite> dataUnitCollection = JsonConvert.DeserializeObject<List<DataUnitLite>>(jObject["items"].ToString());

			callbackOnSuccess(dataUnitCollection);
		}

		protected void RefreshList(List<DataUnitLite> dataUnitCollection) {

			DataUnitList dataUnitList = new DataUnitList();
			dataUnitList.unitItems = new Dictionary<string, DataUnitList.DataUnitItem>();

			foreach (DataUnitLite dataUnitLite in dataUnitCollection) {
				DataUnitList.DataUnitItem dataUnitItem = new DataUnitList.DataUnitItem();

				if (CommData.CachedUnits.ContainsKey(dataUnitLite.unit_id)) {
					dataUnitItem = CommData.CachedUnits[dataUnitLite.unit_id].GetCopy();
				}

				var fields = typeof(DataUnitLite).GetFields();

				foreach (FieldInfo field in fields) {
					// DataUnitItem must have a public field for each DataUnitLite field name;
					// otherwise GetField returns null and SetValue throws.
					dataUnitItem.GetType().GetField(field.Name).SetValue(dataUnitItem, field.GetValue(dataUnitLite));
				} 

				int level = VELNELIX.FORMULA.culc_skill_level_from_exp((long)dataUnitLite.skill_exp, dataUnitLite.rarity);
				dataUnitItem.skill_level = level;

				// A repeated member_unit_id makes Add throw.
				dataUnitList.unitItems.Add(dataUnitItem.member_unit_id, dataUnitItem);

				CommCtrl.cacheUnit.Add(dataUnitItem, true);
			}

			dataUnitList.init();
			dataUnitList.save(null);
			CommData.UnitList = dataUnitList;
		}

		protected void UpdateUnitData(List<DataUnitLite> dataUnitCollection) {
			
			foreach (DataUnitLite dataUnitLite in dataUnitCollection) {
				DataUnitList.DataUnitItem dataUnitItem = CommCtrl.unitList.Get(dataUnitLite.member_unit_id);
				// Ids that are not in the current list are skipped.
				if (dataUnitItem != null)
				{
					var fields = typeof(DataUnitLite).GetFields();

					foreach (FieldInfo field in fields) {
						dataUnitItem.GetType().GetField(field.Name).SetValue(dataUnitItem, field.GetValue(dataUnitLite));
					} 
				}
			}
		}
	}
}
