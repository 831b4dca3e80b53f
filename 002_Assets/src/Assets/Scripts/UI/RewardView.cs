/*
 * Lists honor ranks and their rewards for a player who has reached the PvP level. Rows are built
 * from the highest rank down and stop one rank above the player's highest. Each row is a
 * RewardLine filled from the master honor list, and the table lays them out afterwards.
 */
using DeviceKit;
using Velnelix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


using ObmeRio.Register;

public class RewardView : MonoBehaviour
{
    public UITable table_parent;
    public GameObject prefab_child;

    private DataMasterHonorList data;

    [SerializeField]
    private GameObject current_line;

    // Use this for initialization
    private void Start()
    {
        data = CommData.HonorList;
        if (data == null || data.items == null)
        {
            return;
        }
        
        //--PVP解放レベル未満は何も出さない
        DataMemberMe pvp = LocalStorage<DataMemberMe>.LoadFromJson();
        // Below VELNELIX.GAME.BATTLE.PVP_Play_BorderLevel, the table stays as it is in the scene.
        if (pvp.item.member_level < VELNELIX.GAME.BATTLE.PVP_Play_BorderLevel)
        {
            return;
        }

        init();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void init()
    {
        //--クリアしとく
        int cnt = table_parent.transform.childCount;
        // Destroy is deferred, so indexing up to the starting childCount stays valid.
        for (int j = 0; j < cnt; ++j)
        {
            Transform tsfm = table_parent.transform.GetChild(j);
            GameObject.Destroy(tsfm.gameObject);
        }

        //--自ユーザー情報から必要WPと現在位置の取得
        int current_honor_level = StringTools.StringToInt(LocalStorage<DataMyProfileShow>.LoadFromJson().item.member.highest_honor_level, 0);

        //--line
        int index = 0;

        List<DataMasterHonorList.Item> tabledata = new List<DataMasterHonorList.Item>(data.items.Values);
        // y minus x sorts by honor level descending: levels 1, 3, 2 become 3, 2, 1.
        tabledata.Sort(delegate(DataMasterHonorList.Item x, DataMasterHonorList.Item y)
        {
            return y.honor_level - x.honor_level;
        });

        foreach(var item in tabledata)
        {
            // Only levels up to one above the player's highest are listed; with a highest of 3,
            // rows appear for 4, 3, 2 and 1 in that order.
            if (item.honor_level > current_honor_level + 1)
            {
                continue;
            }
            GameObject obj = GameObject.Instantiate(prefab_child) as GameObject;
            //--配置の補正は渡し側でやっておく
            Vector3 pos = new Vector3(0, (float)index, 0);
            obj.transform.parent = table_parent.transform;
            obj.transform.localPosition = pos;
            obj.transform.localScale = Vector3.one;
            obj.layer = table_parent.transform.gameObject.layer;

            index += 1;

            //--生成した子に対して表示データの登録処理
            RewardLine rl = obj.GetComponentInChildren<RewardLine>();
            if (rl != null)
            {
                //--処理し終わったローカルストレージの位置まで
                if (item.honor_level > current_honor_level + 1)
                {
                    continue;
                }

                // Ends as the last row built, which after the descending sort is the lowest listed
                // level.
                current_line = obj;
                rl.setRewqard(item.name, item.pvp_exp, item.rewards);
            }
        }
        table_parent.repositionNow = true;

        //--スクロールさせとく
        StartCoroutine(scrollCurrentLine());
    }

    private IEnumerator scrollCurrentLine()
    {
        yield return 0;
        Debug.Log(current_line.transform.localPosition.y);
    }
}
