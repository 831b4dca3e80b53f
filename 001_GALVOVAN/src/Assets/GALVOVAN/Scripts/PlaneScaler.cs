/*
 * Resizes this object in X and Z to match a texture's aspect ratio: the longer side stays 1 and
 * the shorter side shrinks, so 1024 × 512 gives X 1 and Z 0.5, while Y stays 1.
 */
using UnityEngine;

public class PlaneScaler : MonoBehaviour 
{
	public void UpdateAspectRatio(Vector2 texWidthHeight)
	{
		float scale = 0;
		float scaleX, scaleZ;
		
		if(texWidthHeight.x >= texWidthHeight.y)
		{
			scale = (float)texWidthHeight.y / (float)texWidthHeight.x;
			scaleX = 1.0f;
			scaleZ = scale;
			transform.localScale = new Vector3(scaleX, 1, scaleZ);
		}
		else
		{
			scale = (float)texWidthHeight.x / (float)texWidthHeight.y;
			scaleZ = 1.0f;
			scaleX = scale;
			transform.localScale = new Vector3(scaleX, 1, scaleZ);
		}
	}
}
