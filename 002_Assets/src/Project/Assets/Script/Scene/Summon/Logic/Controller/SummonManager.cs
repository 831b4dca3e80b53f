/*
 * Drives the summon screen by switching between its panels: type selection, lottery list, lottery
 * detail and lineup. Awake wires each sub-controller's callbacks to ChangePanel plus the matching
 * Init or display call. ChangePanel keeps exactly one main panel active, toggles the ad banner and
 * updates the marquee text. On the first visit, Start redirects to a tip scene. Later visits load
 * the lottery data if needed, then banner bundles, then the ad banner. While enabled, the manager
 * also listens for scene-change messages that target the summon list.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerAccess;


namespace Summon
{
    public class SummonManager : MonoBehaviour
    {
        // 전체 뽑기 화면을 다루는 매니저

        public LotteryList              api_lottery;

        public ADBannerController       adBanner;
        public SelectSummonTypeController  selectSummonType;
        public SummonLotteryController     summonLottery;
        public SummonLotteryDetailController lotteryDetail;
        public LineUpController         lineUp;

        public GameObject               unitDetailGO;

        // 공지사항 텍스트
        public QuestStory.QuestStoryMarqueeView marquee;

        #region MonoBehaviour functions

        void Awake()
        {
            // Activated here regardless of the panel that ChangePanel shows later.
            unitDetailGO.SetActive(true);

            // 소환 종류를 선택했을 때에 호출됩니다.
            selectSummonType.OnSelectedSummonState = OnSelectedSummonState;

            // AD를 선택했을 때에 호출입니다. (IP 소환으로 이동하며, 해당 AD 화면으로 이동시켜줍니다.)
            adBanner.OnSelectedAD = OnSelectedAD;

            // 소환에서 뒤로가기 버튼을 눌렸을 때에 선택 화면으로 전환
            summonLottery.OnBack = () => ChangePanel(SummonPanel.SelectType);


            // 상세 정보를 보고 싶다는 요청
            summonLottery.OnDisplayLotteryDetail = OnDisplayLotteryDetail;


            // 라인업 요청
            summonLottery.listController.OnDisplayLineup = OnDisplayLineUp;


            // 상세보기 창을 닫음
            lotteryDetail.OnClose = () => ChangePanel(SummonPanel.Lottery);

            // 라인업 창을 닫음
            lineUp.view.EventCloseLineUp = () => ChangePanel(SummonPanel.Lottery);

            LotteryDetailList.Init();

            // Hides the top common UI and shows the bottom common UI while this screen is open.
            MessageManager.Instance.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));
            MessageManager.Instance.SendToListeners(new Message("Scene.BottomCommonUIActive", "true"));
        }

        void OnDestroy()
        {
            // Releases the asset bundles, including those downloaded in Init, when the screen is
            // destroyed.
            AssetBundleManager.UnloadAll();
        }

        void OnEnable()
        {
            // The listener is keyed to this gameObject so OnDisable can remove exactly this
            // registration.
            MessageManager.Instance.RegisterListener(new Listener("Scene.ChangeWithLeaveAnimation", gameObject, OnCommonSummonButtonClicked));
        }

        void OnDisable()
        {
            MessageManager.Instance.RemoveListener("Scene.ChangeWithLeaveAnimation", gameObject);
        }
        #endregion


        void Start()
        {
            // Localizes the marquee's child label once, then removes the component; after that,
            // only SettingMarquee writes the label text.
            UILocalize lrrr = marquee.GetComponentInChildren<UILocalize>();
            if(lrrr!=null)
            {
                lrrr.Localize();
                Destroy(lrrr);
            }
            ChangePanel(SummonPanel.SelectType);
            // The PlayerPrefs key marks that the tip scene has been shown; on that first visit
            // Init is skipped.
            if (PlayerPrefs.HasKey("First_To_Summon") == false)
            {
                MessageManager.Instance.SendToListeners(new Message("Scene.ChangeWithLeaveAnimation", "sc_tipof_summon"));
                PlayerPrefs.SetString("First_To_Summon", "true");
            }
            else
            {
                StartCoroutine(Init());
            }
        }


        /// <summary>
        /// Steps run in order: the lottery list is requested only when CommData.Lottery is still
        /// null, then the two bundle downloads, then adBanner.Init after its bundle is ready.
        /// </summary>
        IEnumerator Init()
        {
            if (CommData.Lottery == null)
            {
                yield return StartCoroutine(api_lottery.request());
            }

            yield return StartCoroutine(BannerLoader.Instance.DownloadBundle());
            yield return StartCoroutine(adBanner.DownloadBundle());

            adBanner.Init();
        }

        void OnCommonSummonButtonClicked(Message msg)
        {
            // Other scene targets on this message, such as "sc_deck", are ignored here.
            if (msg.MessageValue == "sc_summon_list")
            {
                ChangePanel(SummonPanel.SelectType);
            }
        }


        void OnSelectedSummonState(SummonState state)
        {
            ChangePanel(SummonPanel.Lottery);
            summonLottery.Init(state);
        }

        void OnSelectedAD(int boxID)
        {
            ChangePanel(SummonPanel.Lottery);

            // Switches to IP summoning before moving to the chosen box.
            summonLottery.Init(SummonState.IP);
            summonLottery.MoveToSelectedBoxID(boxID);
        }

        void OnDisplayLineUp(DataLotteryList.DataLottery lottery)
        {
            ChangePanel(SummonPanel.LineUp);

            // 라인업 데이터 초기화 및 보여주기
            lineUp.Init(lottery);
        }

        void OnDisplayLotteryDetail(int boxID)
        {
            ChangePanel(SummonPanel.Detail);

            lotteryDetail.DisplayDetail(boxID);
        }


        /// <summary>
        /// Lottery, SelectType, LineUp and Detail each enable only their own view. The ad banner
        /// shows for every panel except LineUp and Detail.
        /// </summary>
        void ChangePanel(SummonPanel nextPanel)
        {
            summonLottery.view.gameObject.SetActive(nextPanel      == SummonPanel.Lottery);
            selectSummonType.view.gameObject.SetActive(nextPanel   == SummonPanel.SelectType);
            lineUp.view.gameObject.SetActive(nextPanel             == SummonPanel.LineUp);
            adBanner.view.gameObject.SetActive(nextPanel           != SummonPanel.LineUp && nextPanel != SummonPanel.Detail);
            lotteryDetail.view.gameObject.SetActive(nextPanel      == SummonPanel.Detail);

            SettingMarquee (nextPanel);
        }

        /// <summary>
        /// Only the Lottery panel gets the lottery text; every other panel shows the selection
        /// text.
        /// </summary>
        void SettingMarquee(SummonPanel nextPanel)
        {
            string ment = string.Empty;

            //소환창
            if (nextPanel == SummonPanel.Lottery)
            {
                ment = Localization.instance.Get("marquee_summon_lottery");
            }
                //소환종류선택
            else
            {
                ment = Localization.instance.Get("marquee_summon_select");
            }

            marquee.marqueeLabel.text = ment;
        }
    }
}
