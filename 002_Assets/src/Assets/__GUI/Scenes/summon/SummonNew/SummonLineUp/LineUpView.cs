using System.Collections.Generic;
using UnityEngine;

namespace Summon
{
    /// <summary>
    /// ガチャのラインナップ画面のビュー
    /// </summary>
    public class LineUpView : MonoBehaviour
    {
        public GameObject backButton;
        public GameObject leftTip;
        public GameObject rightTip;
        /// <summary>
        /// レアリティ切り替えボタン（オブジェクト名がレアリティ）
        /// </summary>
        public List<GameObject> rarityButtons;
        /// <summary>
        /// 選択中のレアリティを表す星（左から順に）
        /// </summary>
        public List<GameObject> stars;
        public GameObject loadingGO;
        public DownloadView downloadView;

        /// <summary>
        /// 選択中のレアリティ
        /// </summary>
        public int currentRarity;

        public System.Action EventChangeRarity;
        public System.Action EventCloseLineUp;
        public System.Action<EnumDirection> OnRequestMove;

        void Awake()
        {
            UIEventListener.Get(backButton).onClick = OnBackButtonClicked;
            UIEventListener.Get(leftTip).onClick = go => RequestMove(EnumDirection.Left);
            UIEventListener.Get(rightTip).onClick = go => RequestMove(EnumDirection.Right);
            foreach (GameObject button in rarityButtons)
            {
                UIEventListener.Get(button).onClick = OnRarityButtonClicked;
            }
        }

        void OnBackButtonClicked(GameObject go)
        {
            if (EventCloseLineUp != null)
            {
                EventCloseLineUp();
            }
        }

        void RequestMove(EnumDirection dir)
        {
            if (OnRequestMove != null)
            {
                OnRequestMove(dir);
            }
        }

        void OnRarityButtonClicked(GameObject go)
        {
            currentRarity = int.Parse(go.name);
            ResetRarityButton();
            SetStar();

            if (EventChangeRarity != null)
            {
                EventChangeRarity();
            }
        }

        /// <summary>
        /// 選択中のレアリティのボタンだけ押せないようにする
        /// </summary>
        public void ResetRarityButton()
        {
            foreach (GameObject button in rarityButtons)
            {
                UIButton uiButton = button.GetComponent<UIButton>();
                if (uiButton != null)
                {
                    uiButton.isEnabled = int.Parse(button.name) != currentRarity;
                }
            }
        }

        /// <summary>
        /// 選択中のレアリティの数だけ星を表示する
        /// </summary>
        public void SetStar()
        {
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].SetActive(i < currentRarity);
            }
        }

        public void ChangeDirectionTip(EnumDirection dir)
        {
            leftTip.SetActive(dir == EnumDirection.Both || dir == EnumDirection.Left);
            rightTip.SetActive(dir == EnumDirection.Both || dir == EnumDirection.Right);
        }

        /// <summary>
        /// 読み込み中の表示
        /// </summary>
        public void DisplayLoading()
        {
            loadingGO.SetActive(true);
            DisplayDownloading(false);
        }

        /// <summary>
        /// ダウンロード中の進み具合の表示・非表示
        /// </summary>
        public void DisplayDownloading(bool display)
        {
            downloadView.gameObject.SetActive(display);
        }
    }
}
