using UnityEngine;

/// <summary>
/// NGUIのUIDraggableCameraに、スプリングによる移動を止める処理を加えたもの
/// </summary>
public class NEDUIDraggableCamera : UIDraggableCamera
{
	/// <summary>
	/// 範囲外から戻るスプリングの移動を止める
	/// </summary>
	public void DisableSpring()
	{
		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) sp.enabled = false;
	}

	public void stopSpringMovement()
	{
		DisableSpring();
	}
}
