/*
 * Loads the middle-size unit textures for a lineup into textureList, keyed by unit id.
 * CheckDownloadList works out which units of a box and rarity still lack a texture, reusing
 * bundles AssetBundleManager already holds. ExecuteDownloadByCache then loads the ones already in
 * Unity's cache, and ExecuteDownload fetches the rest with progress shown. Clean empties the
 * dictionary when a new box is opened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace Summon
{
    public class LineUpLoader : MonoBehaviour
    {
        public static LineUpLoader Instance;

        public Dictionary<int, Texture2D> textureList;

        private BundleLoader loader;
        private string bundlePath = "units";

        void Awake()
        {
            Instance = this;
            textureList = new Dictionary<int, Texture2D>();

            loader = gameObject.AddComponent<BundleLoader>();
        }

        public void Clean()
        {
            textureList.Clear();
            // Clearing the dictionary drops its references, which lets UnloadUnusedAssets free
            // those textures if nothing else holds them.
            Resources.UnloadUnusedAssets();
        }

        public Dictionary<int, string> CheckDownloadList(int boxID, int rarity)
        {
            List<DataLotteryLineupList.DataLotteryLineup> list = DataSummon.lineUpData[boxID];

            var query = list.Where(
                item => item.rarity == rarity);

            Dictionary<int, string> download = new Dictionary<int, string>();
            string unitID;

            foreach (DataLotteryLineupList.DataLotteryLineup data in query)
            {
                // Units that already hold a texture are skipped. A unit id listed twice for one
                // rarity would make download.Add throw.
                if (textureList.ContainsKey(data.unit_id) && textureList[data.unit_id] != null)
                {
                    continue;
                }

                // Bundle names are the unit's skin code, not its numeric id.
                unitID = CommTools.UnitIdToSkinCode(data.unit_id.ToString());

                if (!CheckByAssetBundleManager(data.unit_id, unitID))
                {
                    download.Add(data.unit_id, unitID);
                }
            }

            return download;
        }

        public IEnumerator ExecuteDownload(Dictionary<int, string> bundleNameList, DownloadView view)
        {
            view.SetInfo(bundleNameList.Count);
            // Stops every coroutine this loader started, including any DownloadUnit still running
            // from an earlier call, before the sequential downloads begin.
            StopAllCoroutines();

            foreach (KeyValuePair<int, string> item in bundleNameList)
            {
                int unitID = item.Key;
                string bundleName = item.Value;

                yield return StartCoroutine(DownloadUnit(unitID, bundleName));

                view.AddOne();
            }
        }

        public IEnumerator ExecuteDownloadByCache(Dictionary<int, string> bundleNameList)
        {
            foreach (KeyValuePair<int, string> item in bundleNameList)
            {
                int unitID = item.Key;
                string bundleName = item.Value;

                string url = string.Format(Constants.AssetBundle.BundlePaths[bundlePath], bundleName);

                // Only bundles that Unity's cache holds at the expected version are loaded here;
                // the rest are left for ExecuteDownload.
                if (Caching.MarkAsUsed(url, GetBundleVersion(bundleName)))
                {
                    yield return StartCoroutine(DownloadUnit(unitID, bundleName));
                }
            }
        }

        private bool CheckByAssetBundleManager (int unitID, string bundleName)
        {
            string url = string.Format(Constants.AssetBundle.BundlePaths[bundlePath], bundleName);

            int version = GetBundleVersion(bundleName);

            AssetBundle assetBundle = AssetBundleManager.getAssetBundle(url, version);

            if (assetBundle != null)
            {
                // The texture inside each unit bundle is named after the bundle, with "_middle"
                // appended.
                Texture2D texture = assetBundle.Load(bundleName + "_middle", typeof(Texture2D)) as Texture2D;
                if (texture != null)
                {
                    textureList[unitID] = texture;
                    return true;
                }
            }
            return false;
        }

        IEnumerator DownloadUnit(int unitID, string bundleName)
        {
            // A unit that is already present is not downloaded again. A null bundle after download
            // adds nothing, so the unit shows up again in the next CheckDownloadList.
            if (textureList.ContainsKey(unitID))
            {
                yield break;
            }

            yield return StartCoroutine(loader.DownloadBundle("units", bundleName));

            if (loader.bundle == null)
            {
                yield break;
            }

            Texture2D texture = loader.bundle.Load(bundleName + "_middle", typeof(Texture2D)) as Texture2D;
            if (texture != null && !textureList.ContainsKey(unitID))
            {
                textureList.Add(unitID, texture);
            }
        }

        private int GetBundleVersion(string bundleName)
        {
            int ver = 0;
            // A bundle missing from the version table logs a warning and gets version 0.
            if (!CommData.AssetBundleList.assets[bundlePath].ContainsKey(bundleName))
            {
                Debug.LogWarning(string.Format("Missing bundle version : [ {0} , {1} ]", bundlePath, bundleName));
            }
            else
            {
                ver = CommData.AssetBundleList.assets[bundlePath][bundleName].VersionNumber;
            }
            return ver;
        }
    }

}
