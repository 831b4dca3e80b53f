using UnityEngine;

public class DialogButtonHandler : MonoBehaviour
{
	public string buttonTitle;
	public string buttonKey;
	public string dataField;
	public bool selected;
}
