using UnityEngine;

/// <summary>
/// 付けたオブジェクトのドラッグでNEDUIDraggableCameraを動かす。
/// カメラが設定されていない時は親、無ければシーンの中から探す
/// </summary>
public class NEDUIDragCamera : UIDragCamera
{
	void Awake()
	{
		if (draggableCamera == null)
		{
			draggableCamera = NGUITools.FindInParents<NEDUIDraggableCamera>(gameObject);
		}
		if (draggableCamera == null)
		{
			draggableCamera = FindObjectOfType(typeof(NEDUIDraggableCamera)) as NEDUIDraggableCamera;
		}
	}
}
