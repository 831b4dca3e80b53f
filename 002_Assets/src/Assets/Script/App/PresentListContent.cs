/*
 * Runs one pooled row of the present list. Init fills the labels from a ContentData, asks for its
 * icon through a callback, and wires the receive button. After a successful receive, the row
 * lowers the static count for its present type, updates the badge found by tag, and plays a delete
 * animation. When that animation ends, the row returns itself to the pool PresentController
 * spawned it from, and OnDespawned releases its icon.
 */
using UnityEngine;
using PathologicalGames;

namespace Present
{
    public class PresentListContent : MonoBehaviour 
    {
        /// <summary>
        /// Must equal PresentController's POOL, since rows despawn themselves into that pool.
        /// </summary>
        private const string POOL_Name = "Present Pool";

        public UILabel labelName;
        public UILabel labelDesc;
        public UILabel labelLimit;
        public UIButton receiveButton;

        private ContentData contentData;

        /// <summary>
        /// PoolManager calls this when the row goes back to the pool; contentData is the one most
        /// recently given to Init.
        /// </summary>
        void OnDespawned()
        {
            contentData.RemoveIcon();
        }

        public void Init(ContentData data)
        {
            contentData = data;

            labelName.text = data.ItemName;
            labelDesc.text = data.ItemDesc;
            labelLimit.text = data.LimitTime;
            data.GetIcon(IconCallBack);

            // Assigning onClick, rather than adding to it, replaces the handler left from an
            // earlier use of this pooled row.
            UIEventListener.Get(receiveButton.gameObject).onClick = delegate(GameObject go)
            {
                data.Receive(receiveSuccessCallBack);
            };
        }

        public void IconCallBack(Transform icon)
        {
            icon.gameObject.SetActive(true);
            icon.parent = transform;
            icon.localScale = Vector3.one;
            // The icon sits 240 units left of the row's centre and is moved to the row's layer, so
            // it is drawn with the row.
            icon.localPosition = new Vector3(-240, 0, 0);
            UITools.setLayer(icon.gameObject, icon.parent.gameObject.layer);
        }

        void receiveSuccessCallBack()
        {
            // Type values 0, 1 and 2 match the three pages whose counts PresentController sets;
            // each tag string must match the tag on its badge object.
            if (contentData.PresentType == 0)
            {
                PresentDataController.PresentCount--;
                SetCount("PresentCount", PresentDataController.PresentCount);
            }
            else if (contentData.PresentType == 1)
            {
                PresentDataController.PresentFPCount--;
                SetCount("PresentFPCount", PresentDataController.PresentFPCount);
            }
            else if (contentData.PresentType == 2)
            {
                PresentDataController.PresentShopCount--;
                SetCount("PresentShopCount", PresentDataController.PresentShopCount);
            }

            UITools.effectDeleteListItem(this.gameObject, this.gameObject.transform.parent.gameObject, this.gameObject, "DeleteAnimFinished");
        }

        void SetCount(string tagType, int count)
        {
            // If no object carries the tag, or it has no CountTipControl, only the static count
            // has changed.
            GameObject old = GameObject.FindWithTag(tagType);
            if (old != null)
            {
                CountTipControl countControl = old.GetComponent<CountTipControl>();
                if (countControl != null)
                {
                    countControl.SetCount(count);
                }
            }
        }

        /// <summary>
        /// Called by name from effectDeleteListItem when the delete tween ends; the tween component
        /// is removed before the row goes back to the pool.
        /// </summary>
        void DeleteAnimFinished(TweenScale script)
        {
            if (script != null)
            {
                Destroy(script);
            }

            SpawnPool pool;
            if (PoolManager.Pools.TryGetValue(POOL_Name, out pool))
            {
                this.transform.parent = pool.transform;
                pool.Despawn(this.transform);
            }
        }
    }
}
