using System.Collections;
using UnityEngine;

public class UnitTextureHandler : UnitImageLoader {
	public IEnumerator setTexture(string unitID) {
		yield return StartCoroutine(downloadImage(unitID));

		UITexture uiTexture = GetComponent<UITexture>();
		if (texture != null) {
			uiTexture.mainTexture = texture;
			uiTexture.enabled = true;
		} else {
			uiTexture.enabled = false;
		}
	}
}
