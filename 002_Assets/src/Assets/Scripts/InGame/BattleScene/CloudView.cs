/*
 * Moves a cloud sprite a fixed step per frame and wraps it to the opposite edge at a margin.
 */
using UnityEngine;

public class CloudView : MonoBehaviour
{
	public enum Direction
	{
		Left,
		Right,
	}

	public CloudView.Direction direction;
	public Pelsaza.Battle.BattleSpriteBundleLoader cloudLoader;
	public float screenWidth = 640f;
	public float speed = 1.0f;
	
	private float ledge;
	private Transform mTrans;

	
	void Awake() 
	{
		// Half the width overflow; e.g. a 1280 wide cloud on 640 gives 320.
		ledge = (cloudLoader.size.x - screenWidth) / 2.0f;
		mTrans = transform;
	}

	void Update()
	{
		Vector3 pos = mTrans.localPosition;

		float dx = direction == Direction.Left ? -speed : speed;
		pos.x += dx;

		if (Mathf.Abs(pos.x) >= ledge) {
			// Negating x wraps to the mirrored edge, e.g. 320 becomes -320.
			pos.x = pos.x * -1.0f;
		}

		mTrans.localPosition = pos;
	}
}
