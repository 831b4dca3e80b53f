/*
 * Plays a dialog-label effect: the label fades in over duringTime, holds for one second and fades
 * out. It then broadcasts "QuestStory.DialogFinished" and removes this component. A
 * "QuestStory.ForceDialogToFinish" message skips the effect and leaves the label fully visible.
 */
using UnityEngine;
using System.Collections;

public class VelnelixLabelTweenEffect : MonoBehaviour {

	private UILabel mLabel;
	public float duringTime = 1f;
	private TweenAlpha tween;

	void Awake() {
		MessageManager.Instance.RegisterListener(new Listener("QuestStory.ForceDialogToFinish", this.gameObject, "ForceFinishDialog"));
		if (mLabel == null) {
			mLabel = gameObject.GetComponent<UILabel>();
		}

		// Starts invisible so the fade-in begins from zero.
		mLabel.alpha = 0f;
		mLabel.enabled = true;
	}

	// Use this for initialization
	void Start () {
		tween = UITweener.Begin<TweenAlpha>(mLabel.gameObject, duringTime);
		// Clears any earlier finish handlers on a reused tween so that Fadeout is the only one
		// attached.
		tween.onFinished.Clear();

		tween.Reset();
		tween.from = 0f;
		tween.to = 1f;
		tween.style = UITweener.Style.Once;
		tween.onFinished.Add(new EventDelegate(Fadeout));
	}

	void Fadeout() {
		StartCoroutine(WaitToFadeout());
	}

	IEnumerator WaitToFadeout() {
		yield return new WaitForSeconds(1f);
		// A forced finish destroys the tween during the wait, which ends the sequence here.
		if (tween == null) {
			yield break;
		}

		tween.onFinished.Clear();
		// Plays the same tween in reverse (1 to 0), then swaps the handler so the end of the
		// fade-out calls OnFinished.
		tween.Play(false);
		tween.onFinished.Add(new EventDelegate(OnFinished));
	}

	void OnFinished() {		
		MessageManager.Instance.SendToListeners(new Message("QuestStory.DialogFinished", string.Empty), null);
		Destroy(this);
	}

	void OnDestroy() {
		MessageManager.Instance.RemoveListener("QuestStory.ForceDialogToFinish", this.gameObject);
	}

	void ForceFinishDialog(Message m) {
		if (tween != null) {
			Destroy(tween);
			tween = null;
		}
		mLabel.alpha = 1f;
	}
}
