using UnityEngine;

/*
 * 状態キーに合わせてアイコンのスプライトを切り替える。
 */
public class StateIconHandler : MonoBehaviour {
	public UISprite iconSprite;

	private string stateKey;

	public string currentStateKey {
		get {
			return stateKey;
		}
		set {
			stateKey = value;
			iconSprite.spriteName = value;
		}
	}
}
