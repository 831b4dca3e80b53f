/*
 * Parent for the reward rows and titles, each created from its own prefab.
 */
using UnityEngine;
using System.Collections;

namespace BattlePvpResult
{


	public class RewardView : MonoBehaviour
	{
		public GameObject prefabRewardDetail;
		public GameObject prefabRewardTitle;

		private void Awake()
		{
			// Clearing runs as a coroutine because children destroyed here are only removed at the
			// end of the frame.
			StartCoroutine(Clear());
		}

		private void Start()
		{
		}
		
		private IEnumerator Clear()
		{
			foreach(Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			// Polls every 0.1 s until no child remains, so any row created during the wait keeps
			// the loop running.
			while(transform.childCount > 0)
			{
				yield return new WaitForSeconds(0.1f);
			}

			yield return new WaitForSeconds(0);
		}

		public RewardDetailView CreateRewardDetail()
		{
			GameObject go = UITools.createPrefab(prefabRewardDetail, transform);
			return go.GetComponent<RewardDetailView>();
		}

		public RewardTitleView CreateRewardTitle()
		{
			GameObject go = UITools.createPrefab(prefabRewardTitle, transform);
			return go.GetComponent<RewardTitleView>();
		}
	}
}
