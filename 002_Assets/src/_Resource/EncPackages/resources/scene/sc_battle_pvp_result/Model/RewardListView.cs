/*
 * Spawns reward cards under its own transform from a prefab. Awake clears any children already
 * present. Each Create instantiates one card, hands it to the caller's callback to fill in, then
 * records it in a list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace BattlePvpHonorList
{
	public class RewardListView : MonoBehaviour 
	{
		public GameObject prefabReward;
		
		protected List<RewardView> listRewardView;
		
		private void Awake()
		{
			// Unity defers Destroy, so the coroutine polls until the children are actually gone.
			// That wait does not hold back Create.
			StartCoroutine(Clear());
			listRewardView = new List<RewardView>();
		}
		
		private void Start()
		{
		}
		
		private IEnumerator Clear()
		{
			foreach (Transform child in transform) 
			{
				Destroy(child.gameObject);
			}
			
			while (transform.childCount > 0) {
				yield return new WaitForSeconds(0.1f);
			}

			yield return new WaitForSeconds(0);
		}
		public void Create(System.Action<RewardView, object> callback, object data)
		{
			StartCoroutine(CreateReward(callback, data));
		}
		
		private IEnumerator CreateReward(System.Action<RewardView, object> callback, object data)
		{
			// StartCoroutine runs this up to its first yield immediately, so the callback has
			// already filled the card by the time Create returns.
			GameObject newGameObj = UITools.createPrefab(prefabReward, transform);
			RewardView rewardView = newGameObj.GetComponent<RewardView>();
			
			if (callback != null)
			{
				callback(rewardView, data);
			}
			
			AddView(rewardView);
			yield return new WaitForSeconds(0);
		}
		
		private void AddView(RewardView view)
		{
			listRewardView.Add(view);
		}
	}
}
