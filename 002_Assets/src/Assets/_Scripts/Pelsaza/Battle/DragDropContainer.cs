using UnityEngine;

/// <summary>
/// ドラッグしたユニットを受け入れる場所の目印
/// </summary>
public class DragDropContainer : MonoBehaviour {
}
