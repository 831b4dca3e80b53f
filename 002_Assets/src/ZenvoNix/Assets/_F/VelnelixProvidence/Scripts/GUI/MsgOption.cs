/*
 * Holds a chosen message name and value for editor use. init fills the option list from
 * Constants.Message.getAllMessages and builds popup labels. Replacing dots with slashes groups the
 * names into submenus, so "Friend.WaitingPersons" shows as "Friend/WaitingPersons".
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class MsgOption : UnityEngine.Object {
	
	[HideInInspector]
	public string[] options;
	[HideInInspector]
	public GUIContent[] menuContents;
	public string messageName = string.Empty;
	public string messageValue = string.Empty;
	[HideInInspector]
	public int selectedMessageNameIndex = -1;

	
	// use for constructor
	public void init(string curMsgName) {
		options = Constants.Message.getAllMessages();
		
		// construct menu contents for popup control
		List<GUIContent> mc = new List<GUIContent>();
		for(int i=0; i < options.Length; i++) {
			mc.Add(new GUIContent(options[i].Replace('.', '/')));
			// The index is set only while it is still -1. An existing selection is kept, and a
			// name with no match leaves it at -1.
			if (selectedMessageNameIndex <= -1 && options[i] == curMsgName) {
				selectedMessageNameIndex = i;
			}
		}
		menuContents = mc.ToArray();
	}
}
