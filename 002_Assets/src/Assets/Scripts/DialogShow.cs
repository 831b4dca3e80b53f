/*
 * Runs a pop-up choice dialog that sets either a unit-list filter or a sort field. Start applies
 * the default button, showDialog opens the dialog and wires its buttons, and OnClickButton records
 * the pick and closes the dialog. Each of them keeps currentKey, filterCondition and the caption
 * labels in step, and Start and OnClickButton broadcast the result through Messenger.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerResponse;

public class DialogShow : MessageBehaviour 
{
	public enum Type
	{
		Filter,
		Sort,
	}
	
	public Type type;
	public GameObject dialog;
	public UILabel[] lbl_CallbackBtn;
	public DialogButtonHandler DefaultHandler;
	
	/// <summary>
	/// One object is reused and overwritten for every selection.
	/// </summary>
	FilterCondition filterCondition = new FilterCondition();
	string currentKey;
	
	// Use this for initialization
	void Start () 
	{
		dialog.SetActive(false);
		
		// Without DefaultHandler, currentKey stays null, but the default condition is still
		// broadcast below.
		if (DefaultHandler != null)
		{
			if (lbl_CallbackBtn != null)
			{
				for (int i=0; i<lbl_CallbackBtn.Length; ++i)
				{
					lbl_CallbackBtn[i].text = DefaultHandler.buttonTitle; 
				}
			}
			
			currentKey = DefaultHandler.buttonKey;	
			DefaultHandler.selected = true;
			filterCondition.field = DefaultHandler.dataField;
			filterCondition.value = DefaultHandler.buttonKey;
		}
		
		if (type == Type.Filter)
		{
			Messenger.SendToListeners(new ObjectMessage("UnitList.Filter", filterCondition), null);
		}
		else
		{
			// Sort mode sends only the field, so the condition's value is not used.
			Messenger.SendToListeners(new Message("UnitList.Sort", filterCondition.field), null);
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void showDialog()
	{
		string callbackName = "OnClickButton";

		// This must come first, because the parameterless GetComponentsInChildren skips inactive
		// objects.
		dialog.SetActive(true);
		
		DialogButtonHandler[] dialogbtns = dialog.GetComponentsInChildren<DialogButtonHandler>();
		foreach (DialogButtonHandler btn in dialogbtns)
		{
			Hashtable context = new Hashtable();
			context["handler"] = btn;
			// The callback is wired only once, so reopening the dialog does not stack duplicate
			// calls.
			if (btn.GetComponent<UIButton>().onClick.Count == 0)
			{
				btn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, callbackName, context));
				btn.GetComponent<UIWidget>().depth = 3;	// btn background depth
			}
			
			if (btn.buttonKey == currentKey)
			{
				btn.selected = true;
				if (lbl_CallbackBtn != null)
				{
					for (int i=0; i<lbl_CallbackBtn.Length; ++i)
					{
						lbl_CallbackBtn[i].text = btn.buttonTitle; 
					}
				}
			}
			else
			{
				btn.selected = false;
			}
		}
	}
	
	public void OnClickButton(Hashtable context)
	{
		DialogButtonHandler handler = context["handler"] as DialogButtonHandler;
		currentKey = handler.buttonKey;
		
		DialogButtonHandler selected = null;
		DialogButtonHandler[] dialogbtns = dialog.GetComponentsInChildren<DialogButtonHandler>();
		foreach (DialogButtonHandler btn in dialogbtns)
		{
			// If several buttons share a key, all of them are selected and the last one found sets
			// the title and condition.
			if (btn.buttonKey == currentKey)
			{
				btn.selected = true;
				selected = btn;
			}
			else
			{
				btn.selected = false;
			}
		}
		
		// With no match, nothing changes and nothing is sent, but the dialog still closes.
		if (selected != null)
		{
			if (lbl_CallbackBtn != null)
			{
				for (int i=0; i<lbl_CallbackBtn.Length; ++i)
				{
					lbl_CallbackBtn[i].text = selected.buttonTitle; 
				}
			}
			
			filterCondition.field = selected.dataField;
			filterCondition.value = selected.buttonKey;

			
			if (type == Type.Filter)
			{
				Messenger.SendToListeners(new ObjectMessage("UnitList.Filter", filterCondition), null);
			}
			else
			{
				Messenger.SendToListeners(new Message("UnitList.Sort", filterCondition.field), null);
			}

		}
		
		dialog.SetActive(false);
	}
}
