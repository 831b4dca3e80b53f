/*
 * Builds one honor row: the honor name, the required value and a grid of reward entries, one
 * RewardItem per reward present. Entries are created in a fixed order (weapon, armor, accessory,
 * unit, then crystals), and the grid lays them out afterwards.
 */
using UnityEngine;


public class RewardLine : MonoBehaviour
{


    public UILabel lbl_honor_name;
    public UILabel lbl_need_value;
    public UIGrid grid_parent;

    public GameObject prefab_child;

    private DataMasterHonorList.Reward data;
    

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// A null reward is stored and the method returns before any label or child changes, so the row
    /// keeps its previous contents.
    /// </summary>
    public void setRewqard(string name, int pvp_exp, DataMasterHonorList.Reward reward)
    {
        data = reward;

        if (data == null)
        {
            return;
        }

        lbl_honor_name.text = name;
        lbl_need_value.text = pvp_exp.ToString();

        //--クリアしとく
        int cnt = grid_parent.transform.childCount;
        // Destroy is deferred until after the frame's updates, so childCount and GetChild indices
        // stay valid through this loop.
        for (int j = 0; j < cnt; ++j)
        {
            Transform tsfm = grid_parent.transform.GetChild(j);
            GameObject.Destroy(tsfm.gameObject);
        }

        // index counts the entries made so far, giving y positions 0, 1, 2 and so on; a reward
        // with a weapon and crystals puts them at 0 and 1.
        int index = 0;
        if (!string.IsNullOrEmpty(data.weapon_code))
        {
            GameObject item = GameObject.Instantiate(prefab_child) as GameObject;
            //--配置の補正は渡し側でやっておく
            Vector3 pos = new Vector3(0, (float)index, 0);
            item.transform.parent = grid_parent.transform;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            // The copied layer keeps the entry visible to the same camera as the grid.
            item.layer = grid_parent.transform.gameObject.layer;

            index += 1;

            //--生成した子に対して表示データの登録処理
            RewardItem ri = item.GetComponentInChildren<RewardItem>();
            // An entry whose prefab has no RewardItem is still placed but stays unfilled.
            if (ri != null)
            {
                ri.setRewardEquipItem(data.weapon_code);
            }
        }
        if (!string.IsNullOrEmpty(data.armor_code))
        {
            GameObject item = GameObject.Instantiate(prefab_child) as GameObject;
            //--配置の補正は渡し側でやっておく
            Vector3 pos = new Vector3(0, (float)index, 0);
            item.transform.parent = grid_parent.transform;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            item.layer = grid_parent.transform.gameObject.layer;

            index += 1;

            //--生成した子に対して表示データの登録処理
            RewardItem ri = item.GetComponentInChildren<RewardItem>();
            if (ri != null)
            {
                ri.setRewardEquipItem(data.armor_code);
            }
        }
        if (!string.IsNullOrEmpty(data.accessory_code))
        {
            GameObject item = GameObject.Instantiate(prefab_child) as GameObject;
            //--配置の補正は渡し側でやっておく
            Vector3 pos = new Vector3(0, (float)index, 0);
            item.transform.parent = grid_parent.transform;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            item.layer = grid_parent.transform.gameObject.layer;

            index += 1;

            //--生成した子に対して表示データの登録処理
            RewardItem ri = item.GetComponentInChildren<RewardItem>();
            if (ri != null)
            {
                ri.setRewardEquipItem(data.accessory_code);
            }
        }
        if (!string.IsNullOrEmpty(data.unit_id))
        {
            GameObject item = GameObject.Instantiate(prefab_child) as GameObject;
            //--配置の補正は渡し側でやっておく
            Vector3 pos = new Vector3(0, (float)index, 0);
            item.transform.parent = grid_parent.transform;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            item.layer = grid_parent.transform.gameObject.layer;

            index += 1;

            //--生成した子に対して表示データの登録処理
            RewardItem ri = item.GetComponentInChildren<RewardItem>();
            if (ri != null)
            {
                // An ID missing from the friendly unit master only logs a warning; the entry
                // already exists and keeps its prefab contents.
                if (!CommData.MasterUnitFriendly.unitItems.ContainsKey(data.unit_id))
                {
                    Debug.LogWarning("No Unit ID >>> " + data.unit_id);
                }
                else
                {
                    DataUnitBase unit = CommData.MasterUnitFriendly.unitItems[data.unit_id];
                    ri.setRewardUnitItem(unit);
                }
            }
        }
        // Crystals appear only for a positive count; zero or below adds nothing.
        if (data.diamond > 0)
        {
            GameObject item = GameObject.Instantiate(prefab_child) as GameObject;
            //--配置の補正は渡し側でやっておく
            Vector3 pos = new Vector3(0, (float)index, 0);
            item.transform.parent = grid_parent.transform;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            item.layer = grid_parent.transform.gameObject.layer;

            index += 1;

            //--生成した子に対して表示データの登録処理
            RewardItem ri = item.GetComponentInChildren<RewardItem>();
            if (ri != null)
            {
                ri.setRewardItemCrystal(data.diamond);
            }
        }

        // UIGrid lays out the new entries on its next update, replacing the provisional y
        // positions.
        grid_parent.repositionNow = true;


    }
}
