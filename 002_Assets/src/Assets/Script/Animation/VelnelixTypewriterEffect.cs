using UnityEngine;

/// <summary>
/// This is a more complex version of the typical "typewriter" effect that allows the user
/// to copy&paste color markup (like "[ff0000]") into the text and have it re-display that color as the
/// characters gradually appear.
/// </summary>
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("NGUI/Examples/Velnelix Typewriter Effect")]
public class VelnelixTypewriterEffect : MessageBehaviour
{
	public int charsPerSecond = 40;  // how fast we display the text
	public bool ignoreBitmapFont = true;

	UILabel mLabel;      // reference to label component
	public string mText;      // we need to remember the label's text since it's going to be overwritten with typewriting
	int mOffset = 0;     // keep track of the position in the string label
	float mNextChar = 0f;  // when we're supposed to display the next character in our typewrite effect
	
	protected override void OnAwake() {
		// The force-finish message only moves mOffset; the next Update shows the rest of the text
		// and then reports DialogFinished.
		Messenger.RegisterListener(new Listener("QuestStory.ForceDialogToFinish", gameObject, "forceFinishDialog"));
		
		// grab label component
		mLabel = GetComponent<UILabel>();
		
		// Returning here leaves the label's text and visibility untouched.
		if (ignoreBitmapFont && mLabel.bitmapFont == null) return;
		
		mText = mLabel.text;
		// clear the label label so we can unveil it gradually
		mLabel.text = null;
		mLabel.enabled = false;  // hide the widget while we set it up

	}
	
	void forceFinishDialog(Message m) {
		if (mText == null) return;
		int textLength = mText.Length - 1;
		// Leaving one character for Update shows the whole string next frame. With 10 characters,
		// mOffset becomes 9 and Substring(0, 10) is the full text.
		if (mOffset < textLength) mOffset = textLength;
	}

	// advance through mText gradually
	void Update () {
		if (mLabel == null) {
			mLabel = GetComponent<UILabel>();
			if (mLabel.bitmapFont == null) {
				mText = mLabel.text;
				mLabel.text = null;
				return;
			} else {
				mLabel.supportEncoding = false;
				mLabel.symbolStyle = UIFont.SymbolStyle.None;
				mLabel.bitmapFont.WrapText(mLabel.text, mLabel.fontSize, out mText, mLabel.width, mLabel.height, mLabel.maxLineCount, false, UIFont.SymbolStyle.None);
			}
		}
		
		// A null mText counts as finished, so the else branch fires at once.
		if (mText != null && mOffset < mText.Length) {
			// time to display the next character?
			if (mNextChar <= Time.time) {
				// Clamped to at least 1 so the delay never divides by zero. At 40 the delay is
				// 0.025 s.
				charsPerSecond = Mathf.Max(1, charsPerSecond);
				// delay until next character is shown
				float delay = 1f / charsPerSecond;

				char ch = mText[mOffset];

				// Sentence ends and newlines pause four times longer, e.g. 0.1 s at 40 chars/s.
				if (ch == '.' || ch == '\n' || ch == '!' || ch == '?') delay *= 4f;
				// Skips to the next "[-]" so a coloured run appears in one step. For
				// "[ff0000]Hi[-]" at offset 0, closeIndex is 10 and mOffset becomes 12. The += 1
				// below then shows all 13 characters.
				if (ch == '[') {
					int closeIndex = mText.IndexOf("[-]", mOffset);
					if (closeIndex >= 0) mOffset = closeIndex + 2;
				}
				
				mNextChar = Time.time + delay;
				
				mLabel.text = mText.Substring(0, mOffset+=1);
				mLabel.enabled = true;  // hey why is this widget hidden?
			}
		}else
		{
			// type writer set complete
			Messenger.SendToListeners(new Message("QuestStory.DialogFinished", string.Empty), null);
			// Only this component is removed, after the message is sent.
			Destroy(this);
		}
	}
}
