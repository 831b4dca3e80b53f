/*
 * Shows or hides sprites by trigger overlap. When a collider enters, every SpriteRenderer under
 * its GameObject is enabled; when it exits, they are all disabled.
 */
using UnityEngine;

public class VELNELIXClipping : MonoBehaviour {

	private void OnTriggerEnter(Collider other)
	{
		enableUIComponent(true, other.gameObject);
	}
	
	private void OnTriggerExit(Collider other)
	{	
		enableUIComponent(false, other.gameObject);
	}

	private void enableUIComponent(bool enabled, GameObject parentObj)
	{
		SpriteRenderer[] allSprite = parentObj.GetComponentsInChildren<SpriteRenderer>();

		for(int i = 0; i < allSprite.Length; ++i)
		{
			allSprite[i].enabled = enabled;
		}
	}
}
