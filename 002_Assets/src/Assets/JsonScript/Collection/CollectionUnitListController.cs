/*
 * Fills a grid of unit slots for a collection screen and turns a click on a slot into detail
 * messages. Start sizes the background sprite to the unit count and calls DownloadIcons.
 * DownloadIcons hides spare slots and queues icon downloads only for units that are in the locally
 * stored collection data and are not materials. OnClick casts a ray from the drag camera and, for
 * a collected unit, broadcasts its data. Both methods read dataCollectionList, so Start must run
 * before a click is handled.
 */
using UnityEngine;

public class CollectionUnitListController : MessageBehaviour
{	
    public GameObject[] childUnits ;
    int unitIndex;
    public string[] units;
	DataCollectionUnitList dataCollectionList;

    public UIDraggableCamera dragCamere { get; set; }
    RaycastHit hit = new RaycastHit();
	
	// Use this for initialization
	public void Start ()
	{
        unitIndex = 0;
		
        dataCollectionList = LocalStorage<DataCollectionUnitList>.LoadFromJson();

        if(gameObject.GetComponent<UISprite>() != null)
        {
            // Height is 120 per row of five units plus 73, e.g. 12 units give 3 rows and a height
            // of 433.
            gameObject.GetComponent<UISprite>().height = 120 * Mathf.CeilToInt((float)units.Length / 5f) + 73;
        }
        // unitIndex is 0 here, so with an empty units array no download starts and only the first
        // slot gets an empty id and no texture.
        if (unitIndex < units.Length)
        {
            DownloadIcons();
        }
        else
        {
            if (unitIndex >= units.Length)
            {
                CollectionUnitItem item_2 = (CollectionUnitItem)childUnits[unitIndex].GetComponent(typeof(CollectionUnitItem));
                item_2.SetData(string.Empty, null);
            }
        }
	}
    
    public void OnDestroy()
    {
    }

    public void DownloadIcons()
    {
        for (int i = 0; i < childUnits.Length; i++)
        {
            CollectionUnitItem item_ = (CollectionUnitItem)childUnits[i].GetComponent(typeof(CollectionUnitItem));
            // Slots past the end of units are hidden, and units beyond the slot count are never
            // shown.
            if (i >= units.Length)
            {
                ((CollectionUnitItem)childUnits[i].GetComponent(typeof(CollectionUnitItem))).gameObject.SetActive(false);
                continue;
            }

            // Uncollected units show their id without an icon, and so do units whose cached
            // is_material is not "0".
            if (!dataCollectionList.dataItems.ContainsKey(units[i]))
            {
                item_.SetData(units[i], null);
                continue;
            }

            if(CommData.CachedUnits[units[i]].is_material != "0")
            {
                item_.SetData(units[i], null);
                continue;
            }
        
            CollectionHandle.g_pTestShowCacheCount++;
            // item_ is declared inside the loop, so each callback writes to its own slot, and idx
            // comes back as i to pick the unit id.
            CollectionDownloadHandle.G_pTestInstence.AddIconDownload(units[i], i, (int idx, Texture2D tex) => {
                item_.SetData(units[idx], tex);
            });
        }
    }

	public void OnClick()
    {
        Ray ray = dragCamere.camera.ScreenPointToRay(UICamera.lastTouchPosition);
        int layerMask = -2049;
        if (Physics.Raycast(ray, out hit, 500, layerMask))
        {
            // Only direct children of this grid with a CollectionUnitItem whose unit is in the
            // collection data open the profile.
            if (hit.transform.parent != transform)
            {
                return;
            }
            CollectionUnitItem child = hit.transform.GetComponent<CollectionUnitItem>();
            if (child == null)
            {
                return;
            }
            if (!dataCollectionList.dataItems.ContainsKey(child.unitID))
            {
                return;
            }

            DataUnitList.DataUnitItem data = CommData.CachedUnits[child.unitID];
            Messenger.SendToListeners(new Message("Collection.SaveLastSelect", child.unitID));
            Messenger.SendToListeners(new ObjectMessage("UnitList.GallerySetDetail", data));
            Messenger.SendToListeners(new Message("UnitList.GalleryDisplayProfile", "true"));
            CollectionHandle.CurrentUnitData = data;
        }
    }
}
