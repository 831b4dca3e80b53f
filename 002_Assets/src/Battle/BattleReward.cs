/*
 * Builds the list of rewards earned so far in a mission and shows one icon per reward in a grid.
 * It runs once in Start and again whenever a "BattleQuest.BattleFinish" message arrives, while the
 * object is enabled. Each time, it reads the mission data, collects the reward of every enemy
 * marked with has_reward 1 in the patterns already passed, clears the grid and creates a prefab
 * for each reward. Each icon's sprite is chosen by the reward's rarity.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleReward : MessageBehaviour
{
    const string prefix = "crystal_";

    public GameObject childPrefab;
    public GameObject parentGrid;

    DataMissionStart data;

	void Start () {
        initDisp(null);
	}

	void Update () {
	
	}

	void OnEnable()
	{
        Messenger.RegisterListener(new Listener("BattleQuest.BattleFinish", gameObject, "initDisp"));
	}

	void OnDisable()
	{
		Messenger.RemoveListener("BattleQuest.BattleFinish", gameObject);
	}

	void initDisp(ObjectMessage m)
	{
        data = CommData.MissionStart;

        List<EnemyPatterns.BattleReward> rewards = new List<EnemyPatterns.BattleReward>();
        int idx = data.BattleCurrentIndex;
        // Only patterns before the current index are scanned: an index of 2 reads patterns 0 and
        // 1, and an index of 0 gives no rewards.
        for (int i = 0; i < idx; i++)
        {
            for (int j = 0; j < data.item.enemy_patterns[i].Count; j++)
            {

                if (data.item.enemy_patterns[i][j].has_reward != 1)
                    continue;

                rewards.Add(data.item.enemy_patterns[i][j].reward);
            }
        }

        //  destroy all children
		int ChildCount = parentGrid.transform.childCount;
		
		// Unity's Destroy takes effect at the end of the frame, so the children stay in place and
		// GetChild(i) stays valid for the whole loop.
		for(int i = 0; i < ChildCount; i++)
        {
			Transform child = parentGrid.transform.GetChild(i);
			Destroy(child.gameObject);
		}

        //  no reward
		if (rewards.Count <= 0)
            return;

		int k = 0;
		foreach (var rew in rewards)
        {
			var instance = Instantiate(childPrefab) as GameObject;

            // The x offset is only a starting position; the grid lays the items out again at the
            // end.
            var pos = new Vector3(k, 0, 0);

			instance.transform.parent = parentGrid.transform;
			instance.transform.localPosition = pos;
			instance.transform.localScale = Vector3.one;
			instance.layer = parentGrid.transform.gameObject.layer;

            UISprite sp = instance.GetComponentInChildren<UISprite>();
            if (sp != null)
            {
                // A reward of rarity 3 selects the sprite "crystal_3".
                sp.spriteName = prefix + rew.rarity;
            }

			k++;
		}

		UIGrid grid = parentGrid.GetComponent<UIGrid>();
		grid.repositionNow = true;
		grid.Reposition();
	}

}
