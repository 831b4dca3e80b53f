/*
 * Shows a one-button dialog built from the Resources prefab Prefab/common/GlobalSystemDialog.
 * CreateDialogContol instantiates it, stores the callback and fills the labels immediately.
 * Unity's Start runs later, wiring the button and parenting the dialog under Diamond Shop/Camera.
 * A click runs the callback and then destroys the dialog.
 */
using System;
using UnityEngine;

public class GlobalSystemDialogControl : MonoBehaviour
{
	public UIButton ConfirmBtn;
	public UILabel ConfirmName;

	public UILabel DialogMessage;

	#region -------------------   Delegate   ----------------
	public delegate void ConfirmDelegate();
	public ConfirmDelegate confirmEvent;
	#endregion
	#region -------------------   Data   --------------------
	public struct DialogData
	{
		public string strConfirmName;
		public string strMessage;

		public DialogData(string strConfirmName_, string strMessage_)
		{
			strConfirmName = strConfirmName_;

			strMessage = strMessage_;
		}
		
	}
	#endregion



	public static GlobalSystemDialogControl CreateDialogContol(ConfirmDelegate confirmEvent_, DialogData data_)
	{
		GlobalSystemDialogControl dialog_ = null ;
		
		GameObject obj_ = Instantiate(Resources.Load("Prefab/common/GlobalSystemDialog"), Vector3.zero, Quaternion.identity) as GameObject;
		dialog_ = obj_.GetComponent<GlobalSystemDialogControl>();
		
		dialog_.confirmEvent = confirmEvent_;
		
		dialog_.Init(data_);
		
		return dialog_;
	}



	void Start ()
	{
		UIEventListener.Get(ConfirmBtn.gameObject).onClick = ConfirmClick;

		// GameObject.Find returns null when nothing sits at this path, and the .transform access
		// then throws. The dialog therefore needs that object to exist when Start runs.
		transform.parent = GameObject.Find("Diamond Shop/Camera").transform;

		transform.localScale = Vector3.one;
		transform.position = Vector3.zero;
	}
	
	public void Init(DialogData data_)
	{
		ConfirmName.text = data_.strConfirmName;

		DialogMessage.text = data_.strMessage;
	}

	public void ConfirmClick(GameObject obj_)
	{
		if (confirmEvent != null)
		{
			confirmEvent();
		}

		Destroy(this.gameObject);
	}


}
