/*
 * Preloads one asset bundle for a scenario image: the texture type picks the folder, and the
 * coroutine finishes only when the inherited DownloadBundle coroutine does.
 */
using Velnelix;
using Velnelix.ServerResponse;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScenarioBundlePreLoad : BundleLoader
{
	public enum TextureType
	{
		Background,
		Preformer,
	}
	
	public IEnumerator Execute(string _imageID, TextureType _type)
	{
		// A null or empty ID loads nothing.
		if (string.IsNullOrEmpty(_imageID))
		{
			yield break;
		}

		string path = string.Empty;

		switch (_type)
		{
			case TextureType.Background:
				path = "missionbg";
				break;
			case TextureType.Preformer:
				path = "scenario_character";
				break;
		}
		
		// Every "_sky" part is dropped, so "a_sky" and "a" load the same bundle.
		string bundleName = _imageID.Replace( "_sky", string.Empty );

		yield return StartCoroutine( DownloadBundle( path, bundleName ) );
	}
}
