using System.Collections.Generic;
using UnityEngine;

namespace Summon
{
    /// <summary>
    /// ラインナップのユニットを横に並べて中央のユニットを表示するリスト
    /// </summary>
    public class LineUpListView : MonoBehaviour
    {
        public VELNELIXCenterOnChild centerOnChild;
        public UIDraggablePanel draggablePanel;
        public Transform listRoot;
        /// <summary>
        /// ユニット1体分のプレファブ（子供にユニット画像のUITexture）
        /// </summary>
        public GameObject listPrefab;
        public float interval = 550f;

        /// <summary>
        /// 中央への移動が終わった時のイベント（中央のオブジェクト）
        /// </summary>
        public System.Action<GameObject> OnMoveFinished;

        /// <summary>
        /// 並んでいるユニットのID（オブジェクト名が順番）
        /// </summary>
        private List<int> unitIDs = new List<int>();

        void Awake()
        {
            centerOnChild.onFinished = OnCenterFinished;
        }

        /// <summary>
        /// 指定したガチャ、レアリティのユニットを並べる
        /// </summary>
        public void GenerateList(int boxID, int rarity)
        {
            ClearList();

            int index = 0;
            foreach (DataLotteryLineupList.DataLotteryLineup data in DataSummon.lineUpData[boxID])
            {
                if (data.rarity != rarity)
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(listRoot.gameObject, listPrefab);
                item.name = index.ToString();
                item.transform.localPosition = new Vector3(index * interval, 0, 0);

                Texture2D texture;
                LineUpLoader.Instance.textureList.TryGetValue(data.unit_id, out texture);
                item.GetComponentInChildren<UITexture>().mainTexture = texture;

                unitIDs.Add(data.unit_id);
                index++;
            }

            draggablePanel.DisableSpring();
            draggablePanel.MoveRelative(-listRoot.localPosition);
            centerOnChild.Recenter();
        }

        /// <summary>
        /// リストを空にする
        /// </summary>
        public void ClearList()
        {
            int childCount = listRoot.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = listRoot.GetChild(0);
                child.parent = null;
                Destroy(child.gameObject);
            }
            unitIDs.Clear();
        }

        /// <summary>
        /// 左右の隣のユニットを中央に移動させる
        /// </summary>
        public void OnMove(EnumDirection dir)
        {
            if (centerOnChild.centeredObject == null)
            {
                return;
            }
            int index = int.Parse(centerOnChild.centeredObject.name);
            index += (dir == EnumDirection.Left) ? -1 : 1;

            Transform next = listRoot.Find(index.ToString());
            if (next != null)
            {
                centerOnChild.CenterOn(next);
            }
        }

        /// <summary>
        /// 中央に来たユニットの詳細を表示する
        /// </summary>
        void OnCenterFinished()
        {
            GameObject go = centerOnChild.centeredObject;
            if (go == null || go.transform.parent != listRoot)
            {
                return;
            }
            if (OnMoveFinished != null)
            {
                OnMoveFinished(go);
            }

            string unitID = unitIDs[int.Parse(go.name)].ToString();
            if (CommData.CachedUnits.ContainsKey(unitID))
            {
                MessageManager.Instance.SendToListeners(new ObjectMessage("UnitList.SummonLineUp", CommData.CachedUnits[unitID]));
            }
        }
    }
}
