using UnityEngine;

public class ElementButtonHandler : MonoBehaviour {
	public int elementType;
}
