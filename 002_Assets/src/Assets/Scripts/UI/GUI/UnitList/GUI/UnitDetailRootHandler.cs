/*
 * Holds a prefab reference for unit detail data; its Awake does nothing.
 */
using UnityEngine;

public class UnitDetailRootHandler : MonoBehaviour
{
	public GameObject prefabUnitDetailData;
	
	void Awake ()
	{
		
	}
}
