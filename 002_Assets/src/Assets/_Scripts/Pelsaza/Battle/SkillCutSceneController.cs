/*
 * Plays a skill cut-in for a caster. It shows the skill name with "-" and " ~ " turned into line
 * breaks, plays every tween under the cut-scene object, and hides that object after two seconds.
 */
using UnityEngine;
using System.Collections;

namespace Pelsaza.Battle {

public class SkillCutSceneController : MonoBehaviour {
	public GameObject cutSceneGameObject;

	public SpriteRenderer spriteRenderer;
	public UILabel skillName;

	private UITweener[] tweeners;

	private void Awake() {
		// Passing true includes tweeners on inactive children.
		tweeners = cutSceneGameObject.GetComponentsInChildren<UITweener>(true);	// internal component
	}

	public void SetCasterSprite(Sprite sprite) {
		spriteRenderer.sprite = sprite;
	}

	public IEnumerator StartCutScene(UnitView unitView) {
		skillName.text = unitView.unitController.battleUnit.skillName.Replace("-", "\n").Replace(" ~ ", "\n");
		cutSceneGameObject.SetActive(true);
		foreach(UITweener tweener in tweeners)
			tweener.PlayForward();

		yield return new WaitForSeconds(2f);

		cutSceneGameObject.SetActive(false);
	}
}

}
