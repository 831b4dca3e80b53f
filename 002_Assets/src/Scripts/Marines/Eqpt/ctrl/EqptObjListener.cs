using System;
using UnityEngine;

/// <summary>
/// 処理クラス本体
/// </summary>
public abstract class EqptObjListener : DataItemGUIBase
{
	/// <summary>
	/// Sets the GUI.
	/// </summary>
	/// <param name="objMsg">Object message.</param>
	protected override void SetGUI(ObjectMessage objMsg)
	{
		// Subclasses are expected to override SetGUI; this base only logs a warning and draws
		// nothing.
		Debug.LogWarning(string.Format("{0}.setGUI does not impelement !", this.GetType().ToString()));
	}
	
}
