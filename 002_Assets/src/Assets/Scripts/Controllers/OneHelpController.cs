/*
 * Fills one help row from its HelpData: shows the description and puts the entry's id, as text,
 * into the row's button message value.
 */
using UnityEngine;

public class OneHelpController : MessageBehaviour
{
	public UILabel labelDesc;
	
	HelpData initData;
	
	protected override void OnAwake ()
	{
	}
	
	void OnDestroy(){
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void init(ObjectMessage objMsg){
		initData = (HelpData)objMsg.obj;
	
		UITools.setLabelText(labelDesc, initData.desc);
		setupButtonMsgHandler();
	}
	
	private void setupButtonMsgHandler(){
		ButtonMessageHandler handler = this.GetComponent<ButtonMessageHandler>();
		
		// A row without a ButtonMessageHandler only shows its text.
		if (handler != null) {
			handler.messageValue = initData.id.ToString();
		}
	}    
}
