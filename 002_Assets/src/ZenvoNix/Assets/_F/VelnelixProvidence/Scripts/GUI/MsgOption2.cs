/*
 * A serializable holder for one string, test, which starts empty.
 */
using System;
using UnityEngine;


[Serializable]
public class MsgOption2 {
	
	public string test = string.Empty;
	
}
