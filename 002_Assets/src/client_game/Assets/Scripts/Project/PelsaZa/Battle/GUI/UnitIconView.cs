/*
 * Fills a unit icon. It downloads the unit image through UnitImageLoader, then loads a background
 * sprite and a frame sprite for the element from Resources.
 */
using UnityEngine;
using System.Collections;

public class UnitIconView : UnitImageLoader 
{
	public SpriteRenderer image;
	public SpriteRenderer background;
	public SpriteRenderer frame;

	public IEnumerator SetIcon(UnitIconDataSet dataSet)
	{
		// The download finishes before sprite, set by the base loader, is copied to the image.
		yield return StartCoroutine(downloadImage(dataSet.unitId));
		image.sprite = sprite;

		SetBackground(dataSet.elementType);
		SetElementFrame(dataSet.elementType);
	}

	private void SetBackground(string elementType)
	{
		// The path is built from the element type, so "water" gives
		// "img/unit/frame_background_icon_water". If the resource is missing, the sprite is left
		// null and a warning is logged.
		string resourceName = "img/unit/frame_background_icon_"+elementType;
		background.sprite = Resources.Load(resourceName, typeof(Sprite)) as Sprite;
		if (background.sprite == null)
		{
			Debug.LogWarning("missing resources: "+resourceName);
		}
	}

	private void SetElementFrame(string elementType)
	{
		string resourceName = "img/unit/frame_icon_" + elementType;
		frame.sprite = Resources.Load(resourceName, typeof(Sprite)) as Sprite;
		if (frame.sprite == null)
		{
			Debug.LogWarning("missing resources: "+resourceName);
		}
	}
}

public class UnitIconDataSet
{
	public string unitId;
	public string elementType;
	/// <summary>
	/// Defaults to "0". SetIcon does not read it.
	/// </summary>
	public string level = "0";
}
