using UnityEngine;

/// <summary>
/// ドラッグしたユニットを、離した位置のユニットと入れ替える
/// </summary>
public class DragDropItemSwitch : MonoBehaviour {
	public bool dragEnable = true;

	[HideInInspector]
	public bool mIsDragging = false;

	private Transform mTrans;

	private void Awake() {
		mTrans = transform;
	}

	private void OnDrag(Vector2 delta) {
		if(!enabled || !dragEnable) {
			return;
		}
		if(!mIsDragging) {
			// 離した位置の下にあるユニットを拾えるよう、ドラッグ中は自分の当たり判定を外す
			mIsDragging = true;
			collider.enabled = false;
		}
		mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	private void OnPress(bool isPressed) {
		if(!isPressed && mIsDragging) {
			OnPressedUp();
		}
	}

	/// <summary>
	/// ドラッグを終える。離した位置に別のユニットがあれば場所を入れ替えて、コンボを計算し直す
	/// </summary>
	public void OnPressedUp() {
		mIsDragging = false;
		collider.enabled = true;

		DragDropContainer container = NGUITools.FindInParents<DragDropContainer>(UICamera.hoveredObject);
		if(container != null && container.transform != mTrans && container.enabled) {
			Transform mySlot = mTrans.parent;
			Transform otherSlot = container.transform.parent;
			container.transform.parent = mySlot;
			container.transform.localPosition = Vector3.zero;
			mTrans.parent = otherSlot;
		}
		mTrans.localPosition = Vector3.zero;

		MessageManager.Instance.SendToListeners(new Message(Pelsaza.Battle.BattleManager.MSG_ComboCalculating, string.Empty), null);
	}
}
