/*
 * Shows the large picture of the unit the gallery selects: each GallerySetDetail message hides the
 * texture, requests that unit's large image, and shows the texture again with the downloaded
 * image.
 */
using UnityEngine;

public class CollectionLergeImageControl:MessageBehaviour
{
    private UITexture m_pTex;
    void Start()
    {
        MessageManager.Instance.RegisterListener(new Listener("UnitList.GalleryDisplayProfile",gameObject,DisPlay));
        Messenger.RegisterListener(new Listener("UnitList.GallerySetDetail",gameObject,"SetGUI"));
        m_pTex = GetComponent<UITexture>();
    }

    private void DisPlay(Message m)
    {
        bool d_GoToTopScene = bool.Parse(m.MessageValue);
        if(!d_GoToTopScene)
            return;
    }
    private void SetGUI(ObjectMessage objMsg)
    {
        m_pTex.gameObject.SetActive(false);
        var d_UnitData = objMsg.obj as DataUnitList.DataUnitItem;
        // A message without unit data leaves the texture hidden.
        if(d_UnitData == null)
            return;
        // The texture stays hidden until this download callback runs.
        CollectionDownloadHandle.G_pTestInstence.AddLargeDownload(d_UnitData.unit_id, 0,(arg1,arg2)=>{
            m_pTex.gameObject.SetActive(true);
            if(m_pTex != null)
                m_pTex.mainTexture = arg2;
        });
    }
    void OnDestroy()
    {
        MessageManager.Instance.RemoveListener("UnitList.GalleryDisplayProfile",gameObject);
        MessageManager.Instance.RemoveListener("UnitList.GallerySetDetail",gameObject);
    }
}
