/*
 * Holds the post-draw pipeline shared by lottery requests. Subclasses fill dataLottery and
 * listLotteryUnit from their reply and start SuccessProcess. It records the units in the
 * collection list and fetches unit definitions that are not cached, then adds each unit and plays
 * the gacha effect. After that it requests the member-unit data and invokes OnSuccess. The base
 * sendRequest and succeedCallBack do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Linq;
using String = System.String;
using Object = UnityEngine.Object;

using MiniJSON;
using Newtonsoft.Json;
using System.Collections;
using Velnelix;

using Velnelix.Settings;

namespace Velnelix.ServerAccess
{
	public class MemberLotteryDrawBoxBase : BaseRequest
	{

		protected DataLotteryList.DataLottery dataLottery;

		protected List<DataEventStepSheet> listLotteryUnit;

		/// <summary>
		/// apiShowUnit is not assigned in this class. It has to be set before any draw whose units
		/// are missing from CommData.CachedUnits.
		/// </summary>
		public ShowUnit					apiShowUnit;
		protected UnitList 				apiUnitList; 


		public Action OnSuccess;
		public Action OnFail;
	
		protected override IEnumerator sendRequest (params object[] args)
		{
			// Only yields with no request, so using the base class on its own sends nothing.
			yield return new WaitForSeconds (0);
		}

		protected override void succeedCallBack (ResponseData responseData)
		{
		}

		protected IEnumerator SuccessProcess ()
		{
			//Update unit to local storage
			yield return StartCoroutine (UpdateUnit ());
			yield return StartCoroutine (AddUnits ());
			yield return StartCoroutine (RequestDataUnitLite ());
			if (OnSuccess != null) {
				OnSuccess ();
			}
		}

		protected virtual IEnumerator AddUnits ()
		{
			List<DataUnitList.DataUnitItem>	dataUnitItems = new List<DataUnitList.DataUnitItem>();
			foreach(DataEventStepSheet data in listLotteryUnit)
			{
			DataUnitList.DataUnitItem unitItem = CommTools.GenerageUnitItem(data.unit_id, data.member_unit_id, data.skill_code, data.leader_skill_code, data.unit_growth_type);	
			MessageManager.Instance.SendToListeners(new ObjectMessage("UnitList.AddUnit" , unitItem) , null);
				dataUnitItems.Add(unitItem);
			}
			
			// The scene's /Content/View is hidden while the effect plays, and the effect's
			// completion callback shows it again. If no such object exists, both steps are
			// skipped.
			GameObject contentView = GameObject.Find ("/Content/View");
			if (contentView != null) {
				contentView.SetActive (false);
			}
			GachaEffectControl.CreateGachaEffectControl (dataUnitItems.ToArray (), this.dataLottery, () => {
				if (contentView != null) {
					contentView.SetActive (true); 
				}
			});
			
			yield return new WaitForSeconds (0);

		}

		private IEnumerator UpdateUnit ()
		{

			List<string> unitIds = new List<string> ();
			//Backup. 用於紀錄接收到各units
			DataCollectionUnitList dataCollectionUnitList = LocalStorage<DataCollectionUnitList>.LoadFromJson ();
			foreach (DataEventStepSheet data in this.listLotteryUnit) {
				// Each drawn unit is added to the collection list with false before the list is
				// saved once.
				dataCollectionUnitList.Add(data.unit_id, false);

				if (!CommData.CachedUnits.ContainsKey(data.unit_id)) {
					unitIds.Add (data.unit_id);
				}
			}
			dataCollectionUnitList.save ();
			
			if (unitIds.Count > 0) {
				yield return StartCoroutine (apiShowUnit.request (unitIds.ToArray ()));
			}
		}



		private IEnumerator RequestDataUnitLite ()
		{

			//DataUnit fetch


			//Prepare Request
			InitApiUnitList ();
			List<string> listMemberUnitId = new List<string>();
			foreach(DataEventStepSheet data in this.listLotteryUnit)
			{
				listMemberUnitId.Add(data.member_unit_id);
			}
			if (listMemberUnitId.Count > 0) {
				yield return StartCoroutine (apiUnitList.request (listMemberUnitId.ToArray ()));
			}
		
		}
		
		
		private void InitApiUnitList ()
		{
			//Global API component
			apiUnitList = CommTools.GetOrAddComponent<UnitList> (gameObject);
			
		}

	}
}
