/*
 * Loads an equipment sprite in two awaited steps: first the asset bundle from "equipment" under
 * the given name, then the sprite of that same name.
 */
using UnityEngine;
using System.Collections;

public class EqptImageLoader : SpriteBundleLoader {

	private const int EQPTCODE_ELEM_LENGTH = 2;
	
	public IEnumerator downloadImage(string eqptCode) {
        yield return StartCoroutine(DownloadBundle("equipment", eqptCode));
        yield return StartCoroutine(LoadSprite(eqptCode));
    }

	public IEnumerator downloadIconImage(string eqptCode) {
		string iconName = eqptCode;
		yield return StartCoroutine(downloadImage(iconName));		
	}
}
