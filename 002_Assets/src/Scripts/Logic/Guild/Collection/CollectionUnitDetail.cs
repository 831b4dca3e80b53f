/*
 * Drives the gallery's detail carousel over the collected units. Init keeps the cached units that
 * are in the saved collection and are not materials, sorted by numeric unit id, and the list wraps
 * at both ends. While view mode is on, Update turns the panel's x position into 640-unit pages. On
 * each page change it sends the neighbouring unit as GallerySetDetail, and SetPosition rotates the
 * picture controls so the current unit sits between its neighbours. Textures come from
 * CollectionDownloadHandle and are kept in a buffer of at most 25, and the unit farthest from the
 * current one is evicted first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionUnitDetail : MessageBehaviour {
    /// <summary>
    /// Adding the 26th texture triggers one eviction, so the buffer holds at most 25.
    /// </summary>
    public const int TEXTURE_BUFFER = 25;
    private int currentUnitListIndex;

    public UITexture[] showImages;

    public CollectionViewPictureControl[] m_pCollectionShowImages;
    /// <summary>
    /// 0: Name 1:Skill  2: lskill 3: LifeLabel 4:AttackLabel
    /// </summary>
    public GameObject[] textDetails;
    /// <summary>
    /// 0 : LifeLabel 1 : AttackLabel  2:"Base" 3:Name 4:Skill 5: lskill
    /// </summary>
    public GameObject[] viewDetails;

    public UICenterOnChild m_pCenterOnChild;

    public UIDraggablePanel m_pViewDraggablePanel;

    public GameObject[] m_pViewImageGameObjects;

    private DataCollectionUnitList dataCollectionList;
    private List<DataUnitList.DataUnitItem> unitListitems = new List<DataUnitList.DataUnitItem>();

    /// <summary>
    /// Set true by CollectionHandle.ShowView before it broadcasts GalleryDisplayProfile, and
    /// cleared in DisplayProfile when that message carries false.
    /// </summary>
    public bool m_pIfShowingViewMode
    {
        get;
        set;
    }
    Dictionary<string,Texture2D> textureBuffer = new Dictionary<string, Texture2D>();
    public void Start()
    {
        Messenger.RegisterListener(new Listener("UnitList.GalleryDisplayProfile",gameObject,"DisplayProfile"));
        Messenger.RegisterListener(new Listener("Collection.SaveLastSelect",gameObject,"SaveLastSelect"));
       
        if(m_pCenterOnChild != null)
        {
            // When the centering animation finishes, the download handle is asked to release
            // memory.
            m_pCenterOnChild.onFinished=(()=>{
                if(CollectionDownloadHandle.G_pTestInstence != null)
                    CollectionDownloadHandle.G_pTestInstence.ReleaseMemory(true);
            });
        }
        dataCollectionList =  LocalStorage<DataCollectionUnitList>.LoadFromJson();
        Init();
        if(CollectionDownloadHandle.G_pTestInstence != null)
            CollectionDownloadHandle.G_pTestInstence.m_pCollectionDownloadComplete+=((arg1,arg2)=>{
                if(arg2!=null)
                    AddTextureBuffer(arg1,arg2[2]);
        });
		// Counts the non-material units in the master table; GetMostMinValue uses this count as
		// its ring length.
		foreach(var key_ in CommData.MasterUnitFriendly.unitItems.Keys)
		{
			if(CommData.MasterUnitFriendly.unitItems[key_].isMaterial)
				continue;
			m_pAllFriendUnitCount ++;
		}
    }
    private int m_pAllFriendUnitCount ;
    public void OnDestroy()
    {
        Messenger.RemoveListener("UnitList.GalleryDisplayProfile", gameObject);
        Messenger.RemoveListener("Collection.SaveLastSelect", gameObject);
    }

    private void Init()
    {
        foreach(var m_key in CommData.CachedUnits.Values)
        {
            if(!dataCollectionList.dataItems.ContainsKey(m_key.unit_id))
                continue;
            if(m_key.is_material == "0")
                unitListitems.Add(m_key);
        }
        // Sorts ascending by numeric unit_id with in-place swaps: for [3, 1, 2], i = 0 swaps 3
        // with 2 and then 2 with 1, giving [1, 2, 3].
        for(int i = 0 ; i< unitListitems.Count;i++)
        {
            for(int j = unitListitems.Count-1 ; j > i;j--)
            {
                if(int.Parse(unitListitems[i].unit_id) < int.Parse(unitListitems[j].unit_id))
                    continue;
                var tempDataUnitList = unitListitems[i] ;
                unitListitems[i] = unitListitems[j];
                unitListitems[j] = tempDataUnitList;
            }
        }
        for(int i = 0 ; i < showImages.Length;i++)
        {
            showImages[i].gameObject.SetActive(false);
        }
    }
    private int oldPosition;
    /// <summary>
    /// 設定目前單位在shortList的位置
    /// </summary>
    public void SaveLastSelect(Message m)
    {
        // Selects the unit whose id matches the message and redraws the detail and pictures
        // without moving; an unknown id changes nothing.
        if(unitListitems != null)
        {
            for(int i =0; i < unitListitems.Count;i++)
            {
                if(unitListitems[i].unit_id == m.MessageValue)
                {
                    currentUnitListIndex = i;
                    ChangeDetailData(0);
                    SetPosition(0);
                    break;
                }
            }

        }
    }
    public void DisplayProfile(Message m)
    {
        var d_GoToTopScene = bool.Parse(m.MessageValue);
        // True pauses icon downloads and false resumes them.
        if(d_GoToTopScene)
            CollectionDownloadHandle.G_pTestInstence.IconDownloadPause();
        else
            CollectionDownloadHandle.G_pTestInstence.IConDownloadPlay();
        for(int i = 0 ; i < showImages.Length;i++)
        {
            showImages[i].gameObject.SetActive(m_pIfShowingViewMode && d_GoToTopScene);
        }
        for(int i = 0 ; i < textDetails.Length;i++)
        {
            textDetails[i].gameObject.SetActive(!m_pIfShowingViewMode);
        }
        for(int i = 0 ; i < viewDetails.Length;i++)
            viewDetails[i].gameObject.SetActive(m_pIfShowingViewMode && d_GoToTopScene);
        // Closing the profile leaves view mode and shows the text details again.
        if(d_GoToTopScene == false)
        {
            m_pIfShowingViewMode = d_GoToTopScene;
            for(int i = 0 ; i < textDetails.Length;i++)
                textDetails[i].gameObject.SetActive(!d_GoToTopScene);
            return;
        }
        // When the profile opens in view mode, the current unit's detail and pictures are
        // refreshed in place.
        if(m_pIfShowingViewMode)
        {
            ChangeDetailData(0);
            SetPosition(0);
        }
    }

    public void Update()
    {
        if(!m_pIfShowingViewMode)
            return;
        // Page index from the panel's x at 640 units per page: x = -1300 gives -2.03, which rounds
        // to -2.
        int positionX = Mathf.RoundToInt(transform.localPosition.x/640f);
        if(oldPosition == positionX)
            return;

        // ChangeDetailData must run before SetPosition: it reads currentUnitListIndex without
        // changing it, while SetPosition moves the index, so swapping the two calls would send the
        // unit one step too far. Only the sign of the delta matters, so a jump of two pages still
        // moves one unit, and a falling x moves to the next unit.
        ChangeDetailData(positionX-oldPosition);
        SetPosition(positionX-oldPosition);
        oldPosition = positionX;


    }
    public void SetPosition(int moveType)
    {
        CollectionViewPictureControl d_LeftImage = null;
        CollectionViewPictureControl d_RightImage = null;
        CollectionViewPictureControl d_CenterImage = null;
        CollectionViewPictureControl d_SelectImage = null;
        currentUnitListIndex = GetUnitIndex(moveType,currentUnitListIndex);
        int d_LeftIndex_ = GetUnitIndex(-1,currentUnitListIndex);
        int d_RightIndex_ = GetUnitIndex(1,currentUnitListIndex);
        // After this loop d_RightImage is the control whose parent has the smallest x and
        // d_LeftImage the one with the largest; higher x shows higher list indices.
        for(int i = 0 ; i < m_pCollectionShowImages.Length ; i++)
        {
            if(d_RightImage == null)
            {
                d_RightImage = m_pCollectionShowImages[i];
                d_LeftImage = m_pCollectionShowImages[i];
            }
            else
            {
                if(m_pCollectionShowImages[i].transform.parent.localPosition.x < d_RightImage.transform.parent.localPosition.x)
                {
                    d_RightImage = m_pCollectionShowImages[i];
                }
                if(m_pCollectionShowImages[i].transform.parent.localPosition.x > d_LeftImage.transform.parent.localPosition.x)
                {
                    d_LeftImage= m_pCollectionShowImages[i];
                }
            }
        }
        // With three controls, the center is the one at neither extreme.
        for(int i = 0 ; i < m_pCollectionShowImages.Length ; i++)
        {
            if(m_pCollectionShowImages[i]!=d_RightImage && m_pCollectionShowImages[i] != d_LeftImage)
            {
                d_CenterImage = m_pCollectionShowImages[i];
            }
        }
        // On a step forward, the smallest-x picture moves 640 past the largest and shows the next
        // unit, the old largest becomes the selection, and the old center shows the previous unit;
        // a step back mirrors this.
        if(moveType<0)
        {
            d_RightImage.transform.parent.localPosition = d_LeftImage.transform.parent.localPosition + new Vector3(640f,0,0);
            d_SelectImage = d_LeftImage;
            SetShowPicture(d_LeftIndex_,d_RightImage);
            SetShowPicture(d_RightIndex_,d_CenterImage);
        }
        else if(moveType>0)
        {
           
            d_SelectImage = d_RightImage;
            d_LeftImage.transform.parent.localPosition = d_RightImage.transform.parent.localPosition - new Vector3(640f,0,0);
            SetShowPicture(d_LeftIndex_,d_CenterImage);
            SetShowPicture(d_RightIndex_,d_LeftImage);
        }
        else
        {
            d_SelectImage = d_CenterImage;
            SetShowPicture(d_LeftIndex_,d_LeftImage);
            SetShowPicture(d_RightIndex_,d_RightImage);
        }
        SetShowPicture(currentUnitListIndex,d_SelectImage);
        // Units two steps away are requested with no picture, so their textures are already
        // buffered when they scroll in.
        d_LeftIndex_ = GetUnitIndex(-2,currentUnitListIndex);
        d_RightIndex_ = GetUnitIndex(2,currentUnitListIndex);
        SetShowPicture(d_LeftIndex_,null);
        SetShowPicture(d_RightIndex_,null); 
        
    }

    /// <summary>
    /// Sends the unit at currentUnitListIndex offset by the step and leaves the index unchanged.
    /// </summary>
    public void ChangeDetailData(int d_value)
    {
        int d_Index = GetUnitIndex(d_value,currentUnitListIndex);
       
        var sendUnitData = unitListitems[d_Index];
        Messenger.SendToListeners(new ObjectMessage("UnitList.GallerySetDetail",sendUnitData));
    }
    public void SetShowPicture(int unitIndex_,CollectionViewPictureControl d_CollectionViewPicture)
    {
		// A null texture in the buffer is dropped so the unit is downloaded again.
		if(textureBuffer.ContainsKey(unitListitems[unitIndex_].unit_id)&&textureBuffer[unitListitems[unitIndex_].unit_id]== null)
		{
			textureBuffer.Remove(unitListitems[unitIndex_].unit_id);
		}
        if(textureBuffer.ContainsKey(unitListitems[unitIndex_].unit_id))
        {
            if(d_CollectionViewPicture != null &&  d_CollectionViewPicture.renderer.material !=null )
                d_CollectionViewPicture.SetTexture(textureBuffer[unitListitems[unitIndex_].unit_id]);
            return;
        }
        // When no picture is passed, the download only fills the buffer.
        CollectionDownloadHandle.G_pTestInstence.AddLargeDownload(unitListitems[unitIndex_].unit_id,
			int.Parse(unitListitems[unitIndex_].unit_id),
            (arg1,arg2)=>{
                AddTextureBuffer(arg1,arg2);
                if(d_CollectionViewPicture != null &&  d_CollectionViewPicture.renderer.material != null)
                    d_CollectionViewPicture.SetTexture(arg2);
        });
    }
    /// <summary>
    /// Steps one place against the sign of moveType and wraps once: with 10 units, (-1, 9) gives 0
    /// and (1, 0) gives 9, while zero keeps the index.
    /// </summary>
    public int GetUnitIndex(int moveType_, int oriValue_)
    {
        int d_Index = oriValue_;
        if(moveType_<0)
        {
            d_Index ++;
        }
        if(moveType_>0)
        {
            d_Index--;
        }
        if(d_Index >= unitListitems.Count)
        {
            d_Index = 0 + (d_Index-unitListitems.Count);
        }
        else if(d_Index<0)
        {
            d_Index = unitListitems.Count + d_Index;
        }
        return d_Index;
    }

    public void AddTextureBuffer(int d_UnitID,Texture2D d_TexBuffer)
    {
        // An id already in the buffer keeps its first texture.
        if(!textureBuffer.ContainsKey(d_UnitID.ToString()))
            textureBuffer.Add(d_UnitID.ToString(),d_TexBuffer);
        if(textureBuffer.Count > TEXTURE_BUFFER) 
            RemoveFirst();
    }

    /// <summary>
    /// Removes the buffered id with the largest ring distance from the current unit's id; on a tie,
    /// the first key met stays chosen.
    /// </summary>
    public void RemoveFirst()
    {
        string d_RemoveUnitID = string.Empty;
        float d_MinValue = 0f;
        foreach(string key_ in textureBuffer.Keys)
        {
            if(d_RemoveUnitID == string.Empty)
            {
                d_RemoveUnitID = key_;
                d_MinValue = GetMostMinValue(int.Parse(key_),int.Parse(unitListitems[currentUnitListIndex].unit_id));
            }
            else 
            {
                var d_ChecValue = GetMostMinValue(int.Parse(key_),int.Parse(unitListitems[currentUnitListIndex].unit_id));
                if(d_ChecValue > d_MinValue)
                {
                    d_RemoveUnitID = key_;
                    d_MinValue = GetMostMinValue(int.Parse(key_),int.Parse(unitListitems[currentUnitListIndex].unit_id));
                }
            }
        }
        textureBuffer.Remove(d_RemoveUnitID);
    }

    /// <summary>
    /// Ring distance between two unit ids on a ring as long as the non-material unit count: with
    /// 100 units, ids 5 and 95 give min(90, 10) = 10 from either branch.
    /// </summary>
    public int GetMostMinValue(int d_TargetValue, int d_FormValue)
    {
        int d_HalfLong = m_pAllFriendUnitCount/2;
        int releaseValue = 0;
        int releaseValue2 = 0;
        if(d_TargetValue<d_HalfLong)
        {
            releaseValue = Mathf.Abs(d_TargetValue - d_FormValue);
            releaseValue2 = Mathf.Abs(m_pAllFriendUnitCount+d_TargetValue-d_FormValue);
        }
        else
        {
            releaseValue = Mathf.Abs(d_TargetValue - d_FormValue);
            releaseValue2 = Mathf.Abs(m_pAllFriendUnitCount+d_FormValue-d_TargetValue);
        }
        return Mathf.Min(releaseValue2,releaseValue);
    }

}
