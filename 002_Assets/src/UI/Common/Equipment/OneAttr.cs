/*
 * Holds the four parts of one attribute row (name, current value, status icon, new value) and
 * helpers that write text into their UILabel components. A missing object or label is skipped
 * without error.
 */
using UnityEngine;
using System.Collections;

public class OneAttr : MessageBehaviour
{
	public	GameObject	attrName;
	public	GameObject	attrCurrentValue;
	public	GameObject	attrStatusIcon;
	public	GameObject	attrNewValue;
		
	
	
	protected override void OnAwake()
	{
	}
	
	// Use this for initialization
	void Start () {
	}
	
	private void setupContent( Hashtable hashtable )
	{
	
	}
	
	private void setName( string name )
	{
		setLabelText( attrName, name );
	}
	
	private void setCurrentValue( string currentValue )
	{
		// currentValue must not be null, since ToString is called on it.
		setLabelText( attrCurrentValue, currentValue.ToString() );
	}
	
	// statusIconのGameObjectを受け取ることで、アイコン未指定時はGameObject自身をActive=falseする仕様。
	// するしないではActive=falseもしない
	// AttributeIconとしても使われるため、Nullで渡された場合にGameObjectを非Active化することで、ステータスUPの矢印を消す
	private void setStatusIcon( string iconName )
	{
		if( ! attrStatusIcon ) {
			return;
		}
		// Only this exact name activates the icon and writes it as the sprite name. The UISprite
		// component is optional, and any other name hides the icon without touching the sprite.
		if( iconName == "icon_statusup" ) {
			UISprite sprite = attrStatusIcon.GetComponent<UISprite>();
			if( sprite ) {
				sprite.spriteName = iconName;
			}
			attrStatusIcon.SetActive( true );
		} else {
			attrStatusIcon.SetActive( false );
		}
	}
	
	private void setNewValue( string newValue )
	{
		setLabelText( attrNewValue, newValue.ToString() );
	}
	
	private void setLabelText( GameObject labelGameObj, string text )
	{
		// Both an unassigned object and one without a UILabel leave the text unchanged.
		if( ! labelGameObj ) {
			return;
		}
		UILabel label = labelGameObj.GetComponent<UILabel>();
		if( label ) {
			label.text = text;
		}
	}
}
