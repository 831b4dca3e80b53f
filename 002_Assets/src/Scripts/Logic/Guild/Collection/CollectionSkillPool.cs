/*
 * Offers the skill pool and leader skill pool of the unit shown in the gallery detail. Each
 * GallerySetDetail message stores the unit and reveals the pool buttons and question icons for any
 * pool that has entries. Clicking one of them fills a grid with one cell per skill, opens the
 * target popup and hides the equipment list. Clicking the popup closes it, restores the grid
 * panel's position and clip range, and destroys the cells. A GalleryDisplayProfile message
 * carrying false hides the pool controls again.
 */
using UnityEngine;
using SimpleJSON;

public class CollectionSkillPool :MessageBehaviour {
    public GameObject target;

    public GameObject cell;

    public UIGrid grid_;

    /// <summary>
    /// Captured in Start so that closing the popup can restore the clip range after scrolling.
    /// </summary>
    private Vector4 oldGridPanelClipRange;

    public GameObject normalSkillData;

    public GameObject skillPoolButton;

    public GameObject leader_normalSkillData;

    public GameObject leader_skillPoolButton;

    public GameObject skillPoolQuestion;     //一般技能圖片

    public GameObject leader_skillPoolQuestion;   //領導者技能圖片

    public UIScrollBar scrollBar;

    public GameObject upArrow;

    public GameObject downArrow;

    public GameObject eqptList;

    /// <summary>
    /// Only the Collection type hides the plain skill text objects when a pool exists and shows
    /// them again on Reset.
    /// </summary>
    public UnitDetailHandler.DetailType type = UnitDetailHandler.DetailType.Collection;

    private DataUnitList.DataUnitItem unitData;


    void Start()
    {
        Messenger.RegisterListener(new Listener("UnitList.GallerySetDetail",gameObject,"SetDetail"));
        Messenger.RegisterListener(new Listener("UnitList.GalleryDisplayProfile",gameObject,"Reset"));

        oldGridPanelClipRange = grid_.transform.parent.GetComponent<UIPanel>().clipRange;

        // The question icon and the button open the same pool and read unitData at click time, so
        // they show whichever unit SetDetail stored last.
        UIEventListener.Get(skillPoolQuestion).onClick=( a=>{
                SetSkillPool(unitData);
        });

        UIEventListener.Get(skillPoolButton).onClick = (a=>{
                SetSkillPool(unitData);
        });
        UIEventListener.Get(leader_skillPoolButton).onClick=(a=>{
                SetLeaderSkillPool(unitData);
        });
        UIEventListener.Get(leader_skillPoolQuestion).onClick=( a=>{
                SetLeaderSkillPool(unitData);
        });

        UIEventListener.Get(target).onClick = (a =>{
                if(eqptList!=null)
                    eqptList.SetActive(true);
            target.SetActive(false);
            grid_.transform.parent.localPosition = Vector3.zero;
            grid_.transform.parent.GetComponent<UIPanel>().clipRange = oldGridPanelClipRange;
            // Destroy takes effect after the current frame, so childCount stays fixed and
            // GetChild(i) reaches every cell in this loop.
            for(int i =0; i < grid_.transform.childCount;i++)
            {
                Destroy(grid_.transform.GetChild(i).gameObject);
            }
        });
        
    }
    void Update()
    {
        if(scrollBar!=null && upArrow!=null && downArrow!=null)
        {
            // The down arrow hides once the bar is within 1% of the bottom, while the up arrow
            // hides only at exactly 0.
            if(scrollBar.value > 0.99)
            {
                downArrow.SetActive(false);
            }
            else
                downArrow.SetActive(true);

            if(scrollBar.value == 0)
            {
                upArrow.SetActive(false);
            }
            else
                upArrow.SetActive(true);
        }
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("UnitList.GallerySetDetail", gameObject);
        Messenger.RemoveListener("UnitList.GalleryDisplayProfile", gameObject);
    }
    private void Reset(Message m)
    {
        // Acts only when the profile closes (false); a true value leaves everything as it is.
        if(bool.Parse(m.MessageValue))
            return;
        target.gameObject.SetActive(false);
        skillPoolQuestion.SetActive(false);
        skillPoolButton.SetActive(false);
        if(type == UnitDetailHandler.DetailType.Collection)
        {
            normalSkillData.SetActive(true);
            leader_normalSkillData.SetActive(true);
        }
        leader_skillPoolButton.SetActive(false);
        leader_skillPoolQuestion.SetActive(false);
    }
    private void SetDetail(ObjectMessage obj_)
    {
        var d_Data = obj_.obj as DataUnitList.DataUnitItem;
        unitData = d_Data;
        CheckSkillPool();
        CheckLeaderSkillPoll();
    }

    /// <summary>
    /// Reveals the pool controls only for a non-null, non-empty list; otherwise it leaves them as
    /// they are, and Reset is what hides them.
    /// </summary>
    private void CheckSkillPool()
    {
        if(unitData.skill_pool == null)
            return;
        if(unitData.skill_pool.list == null)
            return;
        if(unitData.skill_pool.list.Length == 0)
            return;
		if(type == UnitDetailHandler.DetailType.Collection)
        normalSkillData.SetActive(false);
        skillPoolQuestion.SetActive(true);
        skillPoolButton.SetActive(true);
    }
    private void CheckLeaderSkillPoll()
    {
        if(unitData.leader_skill_pool == null)
            return;
        if(unitData.leader_skill_pool.list == null)
            return;
        if(unitData.leader_skill_pool.list.Length == 0)
            return;
		if(type == UnitDetailHandler.DetailType.Collection)
        leader_normalSkillData.SetActive(false);
        leader_skillPoolButton.SetActive(true);
        leader_skillPoolQuestion.SetActive(true);
    }

    private void SetSkillPool(DataUnitList.DataUnitItem data_)
    {
        if(eqptList!=null)
            eqptList.SetActive(false);
        if(CommData.SkillList!=null)
        {
            // Each skill id indexes the skill info table for its name and description; cells are
            // placed 80 units apart going down, so the third cell (i = 2) starts at y = -160
            // before the grid repositions them.
            for(int i=0;i<data_.skill_pool.list.Length;i++)
            {
                GameObject item_ = Instantiate(cell) as GameObject;
                item_.transform.parent = grid_.transform;
                item_.transform.localScale = Vector3.one;
                item_.transform.localPosition=Vector3.up*(i*-80);

                UITools.setChildLabelText(item_,"SkillName_Label",CommData.SkillList.item.info[data_.skill_pool.list[i]].name);
                UITools.setChildLabelText(item_,"SkillContent_Label",CommData.SkillList.item.info[data_.skill_pool.list[i]].description);

            }
            target.SetActive(true);
        }
        // Repositioning is requested even when the skill list is not loaded and no cells were
        // added.
        grid_.repositionNow = true;

    }

    private void SetLeaderSkillPool(DataUnitList.DataUnitItem data_)
    {
        if(eqptList!=null)
            eqptList.SetActive(false);
        if(CommData.SkillList!=null)
        {
            // Same layout as SetSkillPool, but the labels come from the leader skill label table.
            for(int i=0;i<data_.leader_skill_pool.list.Length;i++)
            {
                GameObject item_ = Instantiate(cell) as GameObject;
                item_.transform.parent = grid_.transform;
                item_.transform.localScale = Vector3.one;
                item_.transform.localPosition=Vector3.up*(i*-80);
                UITools.setChildLabelText(item_,"SkillName_Label",CommData.LeaderSkillLabelInfoList.item.info[data_.leader_skill_pool.list[i]].name);
                UITools.setChildLabelText(item_,"SkillContent_Label",CommData.LeaderSkillLabelInfoList.item.info[data_.leader_skill_pool.list[i]].description);

            }
            target.SetActive(true);
        }
        grid_.repositionNow = true;

    }
}
