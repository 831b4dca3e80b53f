using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Icons shown by the confirm box; the list may be null.
/// </summary>
public class UnitConfirmWindowObject : ConfirmWindowObject {
	public List<GameObject> operatingUnitIcons;
}
