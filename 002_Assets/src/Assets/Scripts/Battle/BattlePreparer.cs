/*
 * Downloads the unit bundles for a list of enemy patterns when asked by message, then runs the
 * sender's callback. Each bundle is requested by the enemy's skin code, one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pelsaza.Battle {
    public class BattlePreparer : MonoBehaviour {
        public const string MSG_DownloadEnemyBundles = "BattlePreparer.DownloadEnemyBundles";

        public BundleLoader bundleLoader;

        private void Awake() {
            MessageManager.Instance.RegisterListener(new Listener(MSG_DownloadEnemyBundles, this.gameObject, "DownloadEnemyBundles"));
        }

        private void OnDestroy() {
            MessageManager.Instance.RemoveListener(MSG_DownloadEnemyBundles, this.gameObject);
        }

        /// <summary>
        /// msg.obj must be a List&lt;EnemyPatterns&gt;; each download finishes before the next
        /// begins.
        /// </summary>
        private IEnumerator DownloadEnemyBundles(ObjectMessage msg) {
            List<EnemyPatterns> enemyPatterns = (List<EnemyPatterns>)msg.obj;

            foreach(EnemyPatterns enemy in enemyPatterns) {
                yield return this.StartCoroutine(this.bundleLoader.DownloadBundle("units", enemy.unit.skin_code));
            }

            // The callback runs only after every bundle in the list has been awaited; with an
            // empty list it runs at once.
            if(msg.callback != null) {
                msg.callback();
            }
        }
    }
}
