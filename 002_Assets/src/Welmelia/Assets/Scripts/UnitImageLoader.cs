/*
 * Loads unit artwork from the units asset bundle whose name is the skin code that the unit id maps
 * to. downloadImage fetches the bundle, then loads one image named by the bundle name plus the
 * suffix for iconType. That image is loaded as a sprite for Icon and as a texture otherwise.
 * GetAllTextures reuses the loaded bundle and the last unit id to fetch one texture per Size.
 */
using System.Collections;
using UnityEngine;
using System;

public class UnitImageLoader : SpriteBundleLoader {
	public	enum	Size {
		Icon,
		Middle,
		Large,
		enemy
	}
	
	public string getFormat(Size size) {
		return CommTools.IconSizeToImageName(size);
	}
	
	protected string GetImageName(string unitID) {
		return CommTools.UnitIdToSkinCode(unitID);
	}

	protected IEnumerator downloadBundle(string bundleName) {
		yield return StartCoroutine( DownloadBundle( "units", bundleName ) );
	}
	
	public UnitImageLoader.Size iconType;
	public string m_pUnitID;
	public IEnumerator downloadImage( string unitID ) {
		m_pUnitID = unitID;
		string bundleName = GetImageName(unitID);
		yield return StartCoroutine(downloadBundle(bundleName));
		
		if (iconType == UnitImageLoader.Size.Icon) {
			yield return StartCoroutine( LoadSprite( bundleName + "_" + getFormat( iconType ) ) );
		} else {
			LoadTexture( bundleName + "_" + getFormat( iconType ) );
		}
	}
	
	//一つのバンドルから＋Enumで指定した画像のフォーマットを扱っている
	public Texture2D[] GetAllTextures()
	{
		if (	bundle == null	)
		{
			Debug.LogWarning("Bundle is Null Unit ID is::" + m_pUnitID );
			return null;
		}
		
		string bundleName = GetImageName(m_pUnitID);
		
		// The array is indexed by each Size value's integer, so Icon is slot 0 and enemy is slot
		// 3. Slots whose texture the bundle lacks are left null.
		Texture2D[] tex = new Texture2D[ Enum.GetValues(typeof(Size)).Length ];

		
		foreach (Size size in Enum.GetValues(typeof(Size))) {
			string texName = bundleName+"_"+getFormat(size);
			tex[((int)size)] = bundle.Load( texName , typeof(Texture2D)) as Texture2D;
				
			
		}
		
		
		return tex;
	}
}
