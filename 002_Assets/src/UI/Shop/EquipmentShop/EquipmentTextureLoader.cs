/*
 * Downloads the equipment bundle for each item in order, one at a time, through a BundleLoader
 * added at wake. The optional callback runs once all downloads finish, or at once for an empty
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace EquipmentShop
{
	public class EquipmentTextureLoader : MonoBehaviour
	{
		BundleLoader loader;

		void Awake()
		{
			loader = gameObject.AddComponent<BundleLoader>();
		}

		public void Execute(List<DataEquipmentBase.EqptBase> data, System.Action callBack = null)
		{
			StartCoroutine(RunLoad(data, callBack));
		}

		IEnumerator RunLoad(List<DataEquipmentBase.EqptBase> data, System.Action callBack = null)
		{
			foreach(DataEquipmentBase.EqptBase item in data)
			{
				yield return StartCoroutine(loader.DownloadBundle("equipment", item.eqpt_code));
			}

			if(callBack != null)
				callBack();
		}
	}
}
