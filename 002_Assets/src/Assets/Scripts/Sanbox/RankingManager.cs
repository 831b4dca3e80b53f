/*
 * Drives the ranking screen. Each tab or week button empties the record grid, then either draws a
 * cached list for that content type or asks the server for it through api. Lists are cached in
 * dataList, one RankingDataList per content type, and CheckTime on that entry decides whether a
 * request is needed. When the Ranking.IGotRankingContent message arrives, gotContent stores the
 * data with SetData and showContent builds one record per person before repositioning the grid.
 * Listeners are added in OnAwake and removed in OnDestroy, and the shared top UI is hidden for as
 * long as this screen exists.
 */
using Velnelix.ServerAccess;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankingManager : MessageBehaviour {

    /// <summary>
    /// Tab backgrounds: the one whose index equals the chosen tab type turns white and the rest
    /// turn grey.
    /// </summary>
    public UISprite[] tabBgs;
    /// <summary>
    /// Holds the week range, the player's own win and loss counts and the previous/current week
    /// buttons; it is shown only on tab 0.
    /// </summary>
    public GameObject weeklyBar;
    public GameObject cameraTopLeft;
    public Ranking api;
    public GameObject prefPersionRecord;
    public GameObject rootPersons;
    /// <summary>
    /// Moved back to startPosition after each list is drawn, so every newly drawn list starts from
    /// the same scroll offset.
    /// </summary>
    public Transform dragCamera;
    /// <summary>
    /// Overwritten by tabClicked: y becomes 25 on the weekly tab and -25 on the others, and z is
    /// forced to 0.
    /// </summary>
    public Vector3 startPosition;

    /// <summary>
    /// Taken from rootPersons in OnAwake, so it is the same transform that flushContent empties.
    /// </summary>
    private UIGrid uiGrid;//the grid to display

    private RankingDataList[] dataList;//四種狀況下玩家名單 存起來


    protected override void OnAwake()
    {
        // Four entries, one per content type. Every lookup casts a RANKING_CONTENT_TYPE to int, so
        // the enum values used here must stay within 0..3.
        dataList = new RankingDataList[4];
        for (int i = 0; i < dataList.Length; i++)
        {
            dataList[i] = new RankingDataList(i);
        }

        // Messenger reaches handlers by these method names, so renaming navigateTab, gotContent,
        // prevWeekClicked or currWeekClicked breaks the link.
        Messenger.RegisterListener(new Listener("Ranking.Tab", gameObject,"navigateTab"));
        Messenger.RegisterListener(new Listener("Ranking.IGotRankingContent", gameObject, "gotContent"));

        Messenger.RegisterListener(new Listener("Ranking.PrevWeekClick", gameObject, "prevWeekClicked"));

        Messenger.RegisterListener(new Listener("Ranking.CurrWeekClick", gameObject, "currWeekClicked"));

        uiGrid = rootPersons.GetComponent<UIGrid>();

        //把上方Common物件關掉
        Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "false"),null);
    }



    void Start () {
        StartCoroutine(initView());
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("Ranking.Tab", gameObject);
        Messenger.RemoveListener("Ranking.IGotRankingContent", gameObject);
        Messenger.RemoveListener("Ranking.PrevWeekClick", gameObject);
        Messenger.RemoveListener("Ranking.CurrWeekClick", gameObject);

        Messenger.SendToListeners(new Message("Scene.TopCommonUIActive", "true"), null);
    }

    protected virtual IEnumerator initView()
    {
        cleanGridChildren();

        // The screen opens on tab 1, the friend ranking.
        tabClicked(1);

        yield return new WaitForSeconds(2);
    }

    private void cleanGridChildren()
    {
        foreach (Transform childTran in uiGrid.transform)
        {
            NGUITools.Destroy(childTran.gameObject);
        }
    }

    private void gotContent(ObjectMessage m)
    {
        // m.obj must hold a boxed int. The double cast turns it into the enum that picks the cache
        // entry.
        Ranking.RANKING_CONTENT_TYPE contentType = (Ranking.RANKING_CONTENT_TYPE)(int)m.obj;

        // Stores the data before drawing, so a later visit can take the show-directly path as long
        // as CheckTime returns false.
        dataList[(int)contentType].SetData();

        StartCoroutine( showContent(contentType));
    }

    private IEnumerator showContent(Ranking.RANKING_CONTENT_TYPE type)
    {

        List<RankData.Person> persons = dataList[(int)type].persons;

        //make sure have got content
        if (persons == null)
        {
            Debug.Log("no ranking list can use! should not be happened!");

            yield break;
        }

        int type_int = (int)type;

        // FRIEND and ALL need nothing here. The weekly types fill the bar with the stored date
        // range and the player's own counts.
        switch (type)
        {
            //set weeklybar only
            case Ranking.RANKING_CONTENT_TYPE.WEEK_PREV:
            case Ranking.RANKING_CONTENT_TYPE.WEEK_CURR:
                UILabel myName = weeklyBar.transform.Find("Title Bar/King Name").GetComponent<UILabel>();
                UILabel dateTitle = weeklyBar.transform.Find("Date Title").GetComponent<UILabel>();

                UILabel myWinCount = weeklyBar.transform.Find("Title Bar/Battle Result/Won Count").GetComponent<UILabel>();
                UILabel myLoseCount = weeklyBar.transform.Find("Title Bar/Battle Result/Lost Count").GetComponent<UILabel>();

                dateTitle.text = dataList[type_int].first_day + " ~ " + dataList[type_int].last_day;
                myWinCount.text = dataList[type_int].my_info.won_count;
                myLoseCount.text = dataList[type_int].my_info.lost_count;

                // With no profile loaded, the name label keeps whatever it showed before.
                if (CommData.myProfileShow != null)
                {
                    myName.text = CommData.myProfileShow.item.member.member_name;
                }

                break;
            case Ranking.RANKING_CONTENT_TYPE.FRIEND:
                break;
            case Ranking.RANKING_CONTENT_TYPE.ALL:
                break;
        }

        // count is the 1-based position in the list, not the rank value, and it decides which
        // records get medal art.
        int count = 0;
        foreach (RankData.Person person in persons)
        {
            count++;
            GameObject personRecord = Instantiate(prefPersionRecord) as GameObject;
            personRecord.transform.parent = rootPersons.transform;
            personRecord.transform.localScale = Vector3.one;
                       

            UILabel member_name = personRecord.transform.Find("member_name").GetComponent<UILabel>();
            UILabel rank = personRecord.transform.Find("rank").GetComponent<UILabel>();
            UILabel won_count = personRecord.transform.Find("battle_result/won_count").GetComponent<UILabel>();
            UILabel lost_count = personRecord.transform.Find("battle_result/lost_count").GetComponent<UILabel>();
            UILabel member_level = personRecord.transform.Find("level/member_level").GetComponent<UILabel>();
            UILabel honor_name = personRecord.transform.Find("honor/honor_name").GetComponent<UILabel>();

            // The first three records show a sprite named ranking_1 to ranking_3 in place of the
            // rank number; later records hide that sprite and keep the numeric label.
            if (count <= 3)
            {
                UISprite sp_rank = personRecord.transform.Find("rank_img").GetComponent<UISprite>();
                sp_rank.spriteName = "ranking_" + count;
                rank.gameObject.SetActive(false);
            }
            else
            {
                GameObject rank_obj = personRecord.transform.Find("rank_img").gameObject;
                NGUITools.SetActive(rank_obj, false);
            }

            UnitIconHandler unit_icon_handler = personRecord.transform.Find("ranking_unit_icon").GetComponent<UnitIconHandler>();
            //improve icon loading speed
            StartCoroutine(unit_icon_handler.setUnitIcon(person.unit_id.ToString(), person.unit_level.ToString()));
            unit_icon_handler.setLevelByText(person.unit_level.ToString());

            member_name.text = person.member_name;
            rank.text = person.rank.ToString();
            member_level.text = person.member_level.ToString();

            // The object name is the rank padded to three digits (rank 7 becomes "007"), so name
            // order matches rank order up to 999.
            personRecord.name = person.rank.ToString("D3");
            honor_name.text = DataMasterHonorList.GetDisplayName(person.honor_level);
            lost_count.text = person.lost_count.ToString();
            won_count.text = person.won_count.ToString();

        }
        // Destroy calls from flushContent take effect only after the frame's updates. Waiting for
        // the frame end keeps removed records out of Reposition before the camera is reset.
        yield return new WaitForEndOfFrame();
        uiGrid.Reposition();
        dragCamera.localPosition = startPosition;
    }

    /// <summary>
    /// Has the same effect as cleanGridChildren, since uiGrid lives on rootPersons. It runs on
    /// every tab or week switch before new content is chosen.
    /// </summary>
    private void flushContent()
    {
        foreach (Transform childTran in rootPersons.transform)
        {
            Destroy(childTran.gameObject);
        }
    }

    private void tabClicked(int TabType)
    {
        //flush cotent
        flushContent();

        // Tab 0 keeps WEEK_CURR; tab 1 selects FRIEND and tab 2 selects ALL.
        Ranking.RANKING_CONTENT_TYPE contentType = Ranking.RANKING_CONTENT_TYPE.WEEK_CURR;

        if (TabType == 0)
        {
            weeklyBar.SetActive(true);

            //change postion
            Vector3 initPos = cameraTopLeft.transform.localPosition;
            // The weekly tab places the top-left anchor at y 190 and the other tabs place it at
            // 310, keeping x and z.
            cameraTopLeft.transform.localPosition = new Vector3(initPos.x, 190, initPos.z);
            startPosition = new Vector3(startPosition.x, 25, 0);

            //change Title BAR text

            UILabel scoreTitle = weeklyBar.transform.Find("Title Bar/Score Title").GetComponent<UILabel>();
            scoreTitle.text = Localization.instance.Get("ranking_score_title");

            // Entering the weekly tab always shows the current week, so only the previous-week
            // button is offered.
            weeklyBar.transform.Find("Curr Week Button").gameObject.SetActive(false);
            weeklyBar.transform.Find("Prev Week Button").gameObject.SetActive(true);

        }
        else
        {
            weeklyBar.SetActive(false);

            Vector3 initPos = cameraTopLeft.transform.localPosition;
            cameraTopLeft.transform.localPosition = new Vector3(initPos.x, 310, initPos.z);

            startPosition = new Vector3(startPosition.x, -25, 0);

            if (TabType == 1)
            {
                contentType = Ranking.RANKING_CONTENT_TYPE.FRIEND;
            }
            else if (TabType == 2)
            {
                contentType = Ranking.RANKING_CONTENT_TYPE.ALL;
            }
        }

        //change Tab color

        for (int i = 0; i < tabBgs.Length; i++)
        {
            tabBgs[i].color = (i == TabType) ? Color.white : Color.grey;
        }

        // When CheckTime is true, a request is sent and nothing is drawn here; drawing is left to
        // gotContent. Otherwise the cached list is drawn at once.
        if (dataList[(int)contentType].CheckTime())
        {
            Debug.Log("checktime");
            api.prepare(Ranking.RANKING_TYPE.PVP, contentType);
            StartCoroutine(api.request(null));
        }
        else
        {
            Debug.Log("show directly");
            StartCoroutine(showContent(contentType));
        }
    }

    private void prevWeekClicked()
    {
        flushContent();

        Ranking.RANKING_CONTENT_TYPE contentType = Ranking.RANKING_CONTENT_TYPE.WEEK_PREV;

        if (dataList[(int)contentType].CheckTime())
        {
            Debug.Log("checktime");
            // A want_prev value of "1" asks for last week; currWeekClicked sends "0".
            Ranking.ReqData reqData = new Ranking.ReqData();
            reqData.Name = "want_prev";
            reqData.Val = "1";
            api.prepare(Ranking.RANKING_TYPE.PVP, contentType);
            StartCoroutine(api.request(new object[1]{reqData}));
        }
        else
        {
            Debug.Log("show directly");
            StartCoroutine(showContent(contentType));
        }

        UILabel scoreTitle = weeklyBar.transform.Find("Title Bar/Score Title").GetComponent<UILabel>();
        scoreTitle.text = Localization.instance.Get("ranking_score_title_lastweek");

        
        // Tells listeners the previous week is now active; currWeekClicked sends the opposite
        // pair.
        Messenger.SendToListeners(new Message("Ranking.CurrWeek", "false"), null);
        Messenger.SendToListeners(new Message("Ranking.PrevWeek", "true"), null);
    }

    private void currWeekClicked()
    {
        flushContent();

        Ranking.RANKING_CONTENT_TYPE contentType = Ranking.RANKING_CONTENT_TYPE.WEEK_CURR;

        if (dataList[(int)contentType].CheckTime())
        {
            Debug.Log("checktime");
            Ranking.ReqData reqData = new Ranking.ReqData();
            reqData.Name = "want_prev";
            reqData.Val = "0";
            api.prepare(Ranking.RANKING_TYPE.PVP, contentType);
            StartCoroutine(api.request(new object[1] { reqData }));
        }
        else
        {
            Debug.Log("show directly");
            StartCoroutine(showContent(contentType));
        }

        UILabel scoreTitle = weeklyBar.transform.Find("Title Bar/Score Title").GetComponent<UILabel>();
        scoreTitle.text = Localization.instance.Get("ranking_score_title");

        Messenger.SendToListeners(new Message("Ranking.PrevWeek", "false"), null);
        Messenger.SendToListeners(new Message("Ranking.CurrWeek", "true"), null);
    }

    private void navigateTab(Message m)
    {
        // The value must be a decimal tab number; anything else makes int.Parse throw.
        int tabType = int.Parse(m.MessageValue);

        tabClicked(tabType);
    }
}
