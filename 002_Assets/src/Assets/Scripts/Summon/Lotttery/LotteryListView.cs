/*
 * Builds a horizontally scrolling list of lottery banners and reports which one is centered.
 * Generate stores the data and rebuilds the list. The centerOnChild callbacks set in Awake call
 * OnLotterySelected, which raises OnSelected with the centered banner's data and updates the cycle
 * arrows. OnMove and MoveToSelectedBoxID move the panel, recenter it and select again. Line-up
 * button clicks raise OnDisplayLineUp. bannerList is set only by GenerateList, so Generate must
 * run before MoveToSelectedBoxID.
 */
using UnityEngine;
using System.Collections.Generic;
using static DataLotteryList;

namespace Summon {
    public class LotteryListView : MonoBehaviour {
        /// <summary>
        /// 中央に来たオブジェクトに対して処理を行うクラス
        /// </summary>
        public VELNELIXCenterOnChild centerOnChild;
        /// <summary>
        /// リストのルートとなるオブジェクト
        /// </summary>
        public Transform listRoot;
        public GameObject listPrefab;
        /// <summary>
        /// ドラッグするオブジェクト
        /// </summary>
        public UIDraggablePanel draggablePanel;
        /// <summary>
        /// 左右の押下可能表示を管理するクラス
        /// </summary>
        public CycleUI cycle;
        /// <summary>
        /// ガチャリストデータ
        /// </summary>
        private List<DataLottery> lotteryDataList;
        /// <summary>
        /// バンナーのリスト
        /// </summary>
        private List<BannerList> bannerList;
        /// <summary>
        /// 最後に中央にあったオブジェクト
        /// </summary>
        private GameObject lastCenterObject;
        /// <summary>
        /// ガチャが選択されたときのイベント
        /// </summary>
        public System.Action<DataLottery> OnSelected;
        /// <summary>
        /// ラインナップ表示がされた時のイベント
        /// </summary>
        public System.Action<DataLottery> OnDisplayLineUp;

        private void Awake() {
            //中央にあるオブジェクトが選択された時に実行されるイベントハンドラーの設定
            centerOnChild.ChangeCenterFunction = OnLotterySelected;
            //指を話した後にオブジェクトの位置が変わった時に実行するイベントハンドラーの設定
            centerOnChild.onFinished = ReChildPosition;
        }

        /// <summary>
        /// 中央のガチャが選択された時
        /// </summary>
        private void OnLotterySelected() {
            // When nothing is centered, for example with an empty list, no event is raised and the
            // arrows are left as they are.
            if(centerOnChild.centeredObject == null) {
                return;
            }

            var banner = centerOnChild.centeredObject.GetComponent<BannerList>();
            if(banner != null
                && OnSelected != null) {
                OnSelected(banner.lotteryData);
            }

            //リストの子供が中央に移動したら矢印の設定を行う
            cycle.CenterObject(centerOnChild.centeredObject.transform);
        }

        /// <summary>
        /// ガチャをスワイプストップ後に再配置
        /// </summary>
        private void ReChildPosition() {
            cycle.CenterObject(null);
        }

        /// <summary>
        /// ガチャリストを作る
        /// </summary>
        /// <param name="data"></param>
        public void Generate(SummonState state, List<DataLottery> data) {
            lotteryDataList = data;
            GenerateList(state);
        }

        /// <summary>
        /// ガチャリストを移動させる
        /// </summary>
        /// <param name="dir"></param>
        public void OnMove(EnumDirection dir) {
            // The sign of the momentum sets the direction for Recenter: Left gives +0.2 on x and
            // Right gives -0.2.
            var move = (dir == EnumDirection.Left) ?
                new Vector3(0.2f, 0, 0) : new Vector3(-0.2f, 0, 0);
            //移動量を設定
            draggablePanel.currentMomentum = move;
            //センタリング
            centerOnChild.Recenter();

            //こーやらないとなぜか無限ループになる
            centerOnChild.currentCenteredObject = centerOnChild.mCenteredObject;
            // Called directly so OnSelected fires for the new center right away.
            OnLotterySelected();
        }

        /// <summary>
        /// boxIDを指定してガチャを表示して中央に合わせる。
        /// 指定したガチャが無いときは何も起きない
        /// </summary>
        /// <param name="boxID"></param>
        public void MoveToSelectedBoxID(
            int boxID) {
            // Takes the first banner whose unit_lottery_box_id matches. If none matches, it only
            // logs a warning.
            BannerList selectedBannerList = null;
            foreach(var banner in bannerList) {
                if(banner.lotteryData.unit_lottery_box_id == boxID) {
                    selectedBannerList = banner;
                    break;
                }
            }

            if(selectedBannerList == null) {
                Debug.LogWarning("cann't find boxID =>" + boxID);
                return;
            }
            // The offset is minus listRoot's position minus the banner's position. For example,
            // with listRoot at the origin and the third banner at (1100,0,0), the panel moves by
            // (-1100,0,0).
            draggablePanel.DisableSpring();
            draggablePanel.MoveRelative(
                (-listRoot.localPosition) - selectedBannerList.transform.localPosition);
            centerOnChild.Recenter();
            centerOnChild.currentCenteredObject = centerOnChild.mCenteredObject;
            OnLotterySelected();

        }

        /// <summary>
        /// リストを実装する。
        /// ラインナップ付きのリストが実装される
        /// </summary>
        private void GenerateList(SummonState state) {
            //現在あるリストを削除
            var childCount = listRoot.childCount;
            // Always takes child 0 and detaches it before Destroy, because Unity destroys objects
            // only at the end of the frame. Detaching moves the next child to index 0 at once and
            // keeps the old banners out of the rebuilt list and out of Recenter.
            for(var i = 0; i < childCount; i++) {
                var child = listRoot.GetChild(0);
                child.parent = null;
                Destroy(child.gameObject);
            }
            bannerList = new List<BannerList>();
            var index = 0;
            foreach(var data in lotteryDataList) {
                var list = NGUITools.AddChild(
                    listRoot.gameObject,
                    listPrefab);
                // Banners are spaced 550 apart on x; banner index 2 sits at x = 1100.
                list.transform.localPosition = new Vector3(
                    index * 550f, 0, 0);
                var setting = list.GetComponent<BannerList>();
                setting.SetData(data);
                setting.LoadBanner();
                // The MIX state hides each banner's line-up. Every other state wires the line-up
                // button to OnLineUpButtonClicked.
                if(state == SummonState.MIX) {
                    setting.DisableLineUp();
                } else {
                    UIEventListener.Get(
                        setting.lineUpButton).onClick = OnLineUpButtonClicked;
                }
                bannerList.Add(setting);
                // Each banner object is named after its box ID.
                list.name = data.unit_lottery_box_id.ToString();
                index++;
            }

            draggablePanel.DisableSpring();
            // Uses the same offset that MoveToSelectedBoxID uses for a banner at x = 0, that is,
            // the first banner.
            draggablePanel.MoveRelative(-listRoot.localPosition);
            centerOnChild.Recenter();
            //こーやらないとなぜか無限ループになる
            centerOnChild.currentCenteredObject = centerOnChild.mCenteredObject;
            OnLotterySelected();
            cycle.CenterObject(null);
        }

        private void OnLineUpButtonClicked(
            GameObject go) {
            //buttonの親にBanner情報があるのでBanenr情報を取得
            var parent = go.transform.parent;
            var banner = parent.GetComponent<BannerList>();
            if(banner == null) {
                Debug.LogWarning("cann't get banner handler ");
                return;
            }
            if(OnDisplayLineUp != null) {
                OnDisplayLineUp(banner.lotteryData);
            }
        }
    }
}
