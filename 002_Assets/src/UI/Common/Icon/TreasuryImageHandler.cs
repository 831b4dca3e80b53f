/*
 * Sets an icon sprite for a present value type by loading it from Resources under img/common/.
 * SetImage takes an int or the enum and starts setImage by name, which waits on setIcon. setIcon
 * resets the scale, picks a path, loads the sprite and logs a warning when the load returns
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class TreasuryImageHandler : MonoBehaviour
{
	public	SpriteRenderer	backgroundSpriteRenderer;
	public	SpriteRenderer	iconSpriteRenderer;
	
	
	private IEnumerator setIcon( CommTypes.EnumPresentValueType presentType )
	{
		if( iconSpriteRenderer != null ) {
			// The scale is reset first so a coin's halved scale does not carry over to the next
			// type shown.
			iconSpriteRenderer.transform.localScale = Vector3.one;
			string resourcesLocation = "img/common/";
			// Any type outside these three cases leaves the path at the bare folder.
			switch( presentType ) {
			case CommTypes.EnumPresentValueType.Coin:
				// coinはサイズが大きいので対応
				iconSpriteRenderer.transform.localScale = Vector3.one * 0.5f;
				resourcesLocation += "icon_fp";
				break;
			case CommTypes.EnumPresentValueType.Diamond:
				resourcesLocation += "crystal_money";
				break;
			case CommTypes.EnumPresentValueType.Money:
				resourcesLocation += "ico_money";
				break;
			}
			iconSpriteRenderer.sprite = Resources.Load( resourcesLocation, typeof( Sprite ) ) as Sprite;
			if( iconSpriteRenderer.sprite == null ) {
				Debug.LogWarning( "missing resources: " + resourcesLocation );
			}
		}
		yield return new WaitForSeconds(0.0f);
	}
	
	public	void	SetImage( int type )
	{
		SetImage(	( CommTypes.EnumPresentValueType )type );
	}
	
	public	void	SetImage( CommTypes.EnumPresentValueType presentType )
	{
		StartCoroutine( "setImage", presentType );
	}
	
	public IEnumerator setImage( CommTypes.EnumPresentValueType presentType )
	{
		yield return StartCoroutine( setIcon( presentType ) );
	}
	
}
