/*
 * Builds the gallery's unit list when the scene starts. It collects every unit key from the
 * friendly master table in ascending numeric order and splits the keys into pages of 100. Each
 * page goes to a CollectionUnitListController on an item, taken from a preset pool or newly
 * instantiated, and every page shares one draggable camera. The pages hide while a unit profile is
 * shown, whether opened by the view button or announced by the GalleryDisplayProfile message, and
 * reappear when that message carries false.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class CollectionHandle : MessageBehaviour
{
    public static DataUnitList.DataUnitItem CurrentUnitData;

    public GameObject createItem;

    public UIDraggableCamera dragCamere;
	public GameObject[] m_pCreateItemBuffer;

	private int times;

    private List<CollectionUnitListController> listControl = new List<CollectionUnitListController>();

    public GameObject unitDetail;

    public GameObject uiViewButton;

    public CollectionUnitDetail collectionunit;

    public static int pTestShowCacheCount;

    /// <summary>
    /// Writing this mirrors the count into the shared label; Start only assigns that label when the
    /// scene's label is set, and until then only the backing field changes.
    /// </summary>
    public static int g_pTestShowCacheCount
    {
        get{return pTestShowCacheCount;}
        set
        {
            pTestShowCacheCount = value;
            if(g_pLabel_ShowCacheList != null)
                g_pLabel_ShowCacheList.text = pTestShowCacheCount.ToString();
        }
    }
    private static UILabel g_pLabel_ShowCacheList;
    public UILabel m_pLabel_ShowCacheList;
    IEnumerator Start()
    {
        MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog","true"));
        // Yielding a plain value in a Unity coroutine resumes on the next frame, so the setup
        // below runs one frame after the connecting dialog request.
        yield return 2;
        int m_pOneUnitsHaveChildCount = 100;
        if(uiViewButton != null){
            UIEventListener.Get(uiViewButton).onClick = ShowView;
		}
        MessageManager.Instance.RegisterListener(new Listener("UnitList.GalleryDisplayProfile",gameObject,"DisplayProfile"));
        MessageManager.Instance.SendToListeners(new Message("Scene.TopCommonUIActive", "false"));

        // One page per 100 units, plus one: 250 units give 3 pages (100, 100, 50), and exactly 200
        // units also give 3, the last with an empty range.
        times = CommData.MasterUnitFriendly.unitItems.Count/m_pOneUnitsHaveChildCount;
        times++;
        var oldloposition = transform.localPosition;
        transform.localPosition = Vector3.zero;
        List<string> unitsID = new List<string>();
        int d_Index = 0;
        int d_AllCount = CommData.MasterUnitFriendly.unitItems.Keys.Count;
        // Probes keys "0", "1", "2"… and keeps each one present until all keys are found, so
        // unitsID comes out in ascending numeric order; each key must be the plain decimal form of
        // a non-negative integer or the loop does not end.
        while(d_AllCount > 0)
        {
            string d_Key = d_Index.ToString();
            if(CommData.MasterUnitFriendly.unitItems.ContainsKey(d_Key)==false)
            {
                d_Index = d_Index+1;
                continue;
            }
            unitsID.Add(d_Key);
            d_AllCount--;
            d_Index = d_Index+1;
        }
        if(m_pLabel_ShowCacheList != null)
            g_pLabel_ShowCacheList = m_pLabel_ShowCacheList;
        UISprite oldUI = null;
        for (int i = 0; i < times; i++)
        {
			GameObject item_ = GetBuffer();
			if(item_ == null)
			{
				item_ = Instantiate(createItem, Vector3.zero, Quaternion.identity) as GameObject;
			}
            item_.transform.parent = transform;
            item_.transform.localScale = Vector3.one;
			UIDragCamera d_DragCamera = item_.GetComponent<UIDragCamera>();
			d_DragCamera.draggableCamera = dragCamere;
            // Each page after the first sits directly below the previous one, offset by that
            // sprite's height.
            if(oldUI != null)
                item_.transform.localPosition = oldUI.transform.localPosition+new Vector3(0,-oldUI.height,0);
            oldUI = item_.GetComponent<UISprite>();
            CollectionUnitListController control_ = item_.GetComponent<CollectionUnitListController>();
            listControl.Add(control_);
            // Units left from this page onward: a full page takes 100 and the last page takes the
            // remainder.
            int difference_ = unitsID.Count-((i)*m_pOneUnitsHaveChildCount);
            if(difference_ >= m_pOneUnitsHaveChildCount)
                control_.units = unitsID.GetRange(i*m_pOneUnitsHaveChildCount,m_pOneUnitsHaveChildCount).ToArray();
            else 
                control_.units = unitsID.GetRange(i*m_pOneUnitsHaveChildCount,difference_).ToArray();

            control_.dragCamere = dragCamere;
            transform.localPosition = oldloposition;
        }
        transform.localPosition = oldloposition;
        MessageManager.Instance.SendToListeners(new Message("Request.DisplayConnectingDialog","false"));
    }
    /// <summary>
    /// Marks the detail view as showing, broadcasts that a profile is displayed, and hides every
    /// page.
    /// </summary>
    public void ShowView(GameObject gObj_)
    {
        collectionunit.m_pIfShowingViewMode = true;
        Messenger.SendToListeners(new Message("UnitList.GalleryDisplayProfile","true"));
        for(int i=0; i< listControl.Count;i++)
            listControl[i].gameObject.SetActive(false);

    }

    public void DisplayProfile(Message m)
    {
        bool d_GoToTopScene = bool.Parse(m.MessageValue);
        for(int i=0; i< listControl.Count;i++)
            listControl[i].gameObject.SetActive(!d_GoToTopScene);
    }
    /// <summary>
    /// Activates and returns the first inactive object in the preset pool, or returns null when all
    /// are active, in which case Start instantiates a new item.
    /// </summary>
    public GameObject GetBuffer()
    {
        for(int i = 0 ; i < m_pCreateItemBuffer.Length;i++)
        {
            if(m_pCreateItemBuffer[i].activeSelf)
                continue;
            m_pCreateItemBuffer[i].SetActive(true);
            return m_pCreateItemBuffer[i];
        }
        return null;
    }
    public void OnDestroy()
    {
        Messenger.RemoveListener("UnitList.GalleryDisplayProfile", gameObject);
    }
}
