/*
 * Prepares the unit for the first summon. ExtendAction waits for LoadUnitAssetBundle, then shows
 * the connecting dialog. It collects the party's units with GetMemberUnitIDs, waits for
 * apiShowUnit to return their details, and stores the first member in RegisterData.firstUnit. Then
 * it hides the dialog and calls Finished. It reads CommData.UnitList, CommData.AssetBundleList and
 * CommData.CachedUnits, so these must be filled before this step runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velnelix.ServerResponse;
using static DataMemberPartyList;

namespace ObmeRio.Register {
    public class PrepareSummon : ObmeRioFlow {
        /// <summary>
        /// 召喚に使うユニットを取得するapi
        /// </summary>
        public ShowUnit apiShowUnit;

        protected override IEnumerator ExtendAction() {
            yield return StartCoroutine(LoadUnitAssetBundle());
            MessageManager.Instance.SendToListeners(
                new Message(
                    "Request.DisplayConnectingDialog",
                    "true"),
                null);

            var memberUnitItems = GetMemberUnitIDs();
            var unitIDs = new List<string>();
            foreach(var unit in memberUnitItems) {
                unitIDs.Add(unit.unit_id);
            }
            yield return StartCoroutine(
                apiShowUnit.request(unitIDs.ToArray()));
            // The party entry is swapped for the copy cached in CommData.CachedUnits by the
            // request above. Its unit_growth_type is saved first and written back, so the party's
            // growth type survives the swap.
            var tmpID = memberUnitItems[0].unit_growth_type;
            memberUnitItems[0] = CommData.CachedUnits[memberUnitItems[0].unit_id];
            memberUnitItems[0].unit_growth_type = tmpID;

            RegisterData.firstUnit = memberUnitItems[0];

            MessageManager.Instance.SendToListeners(
                new Message(
                    "Request.DisplayConnectingDialog",
                    "false"),
                null);
            Finished();
        }

        /// <summary>
        /// Reads member_unit_1_id to member_unit_5_id from the stored party item by reflection. A
        /// missing field or an ID that is not in CommData.UnitList is skipped. The result keeps
        /// slot order but may be shorter; for example, if only slots 1 and 3 match, it returns
        /// [slot 1, slot 3].
        /// </summary>
        private List<DataUnitList.DataUnitItem> GetMemberUnitIDs() {
            var results = new List<DataUnitList.DataUnitItem>();

            var maxCount = 5;
            var party = LocalStorage<DataMemberParty>.LoadFromJson();

            //パーティのユニット分取得
            for(int i = 1; i <= maxCount; ++i) {

                System.Reflection.FieldInfo memberInfo =
                    party.item.GetType().GetField("member_unit_" + i + "_id");
                if(memberInfo == null) {
                    continue;
                }

                var memberID = memberInfo.GetValue(party.item).ToString();

                if(CommData.UnitList.unitItems.ContainsKey(memberID)) {
                    results.Add(CommData.UnitList.unitItems[memberID]);
                }
            }
            return results;
        }

        /// <summary>
        /// Goes over every unit in CommData.UnitList, not only the party. Each URL is built from
        /// the "units" path template and the unit's skin_code. Units with no version entry, or any
        /// unit when AssetBundleList is null, are logged and skipped. Only the first unit that
        /// passes this check is awaited. The rest start without waiting, so this coroutine can end
        /// while they are still downloading.
        /// </summary>
        private IEnumerator LoadUnitAssetBundle() {
            int partyMemberIndex = 0;
            var bundlePath = "units";
            foreach(DataUnitList.DataUnitItem item in CommData.UnitList.unitItems.Values) {
                //ダウンロード
                string url = string.Format(
                    Constants.AssetBundle.BundlePaths[bundlePath], item.skin_code);

                if(CommData.AssetBundleList == null
                    || !CommData.AssetBundleList.assets[bundlePath].ContainsKey(item.skin_code)) {
                    Debug.LogWarning("Missing version control, skin_code: " + item.skin_code);
                    continue;
                }

                int version =
                    CommData.AssetBundleList.
                    assets[bundlePath][item.skin_code].VersionNumber;

                //初回のアセットは読み込みが終わるまで待つ
                if(partyMemberIndex == 0) {
                    yield return StartCoroutine(
                        AssetBundleManager.downloadAssetBundle(url, version));
                } else {
                    StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version));
                }
                partyMemberIndex++;
            }
        }
    }
}
