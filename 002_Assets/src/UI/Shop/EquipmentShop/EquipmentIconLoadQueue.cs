/*
 * Loads shop cell icons one at a time in a single coroutine. StartLoading starts it only when
 * idle, and cells queued during a run join that run. Each load waits out level loading and a frame
 * end; after every 100 icons it pauses three seconds and unloads all bundles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EquipmentShop;

public class EquipmentIconLoadQueue : MonoBehaviour
{
	Queue<EquipmentShopCellHandler> queue;
	bool isRun;

	void Awake()
	{
		queue = new Queue<EquipmentShopCellHandler>();
	}

	public void AddQueue(EquipmentShopCellHandler item)
	{
		queue.Enqueue(item);
	}

	public void StartLoading()
	{
		if (isRun == false)
		{
			isRun = true;
			StartCoroutine(RunLoading());
		}
	}

	IEnumerator RunLoading()
	{
		isRun = true;
		int index = 0;
		while(queue.Count > 0)
		{
			var item = queue.Dequeue();
			if(item == null)
				continue;

			yield return AssetBundleManager.Instance.StartCoroutine(item.iconHandler.setImage(item.EquipmentCode));
			while(Application.isLoadingLevel)
				yield return null;
			yield return new WaitForEndOfFrame();

			if(++index % 100 == 0)
			{
				yield return new WaitForSeconds(3f);
				AssetBundleManager.UnloadAll();
			}
		}
		isRun = false;
	}
}
