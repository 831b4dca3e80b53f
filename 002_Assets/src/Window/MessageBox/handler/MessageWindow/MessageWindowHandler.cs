/*
 * Shows a timed message window that may show a coin count beside its text. init unlinks callbacks
 * from any earlier use, links the caller's finish callback followed by slideOut and starts the
 * timer. It also flags a reposition, which the next Update applies. A "WindowMessage.OnFinished"
 * message runs the linked callbacks, which hides the window.
 */
using UnityEngine;

public class MessageWindowHandler : WindowHandler {

	public TimerBase timerBase;
	public GameCoinNumController gameCoinNumCtrl;

	private const int UI_GAP = 15;

	/// <summary>
	/// Data from the latest init. updateReposition reads it, so a reposition runs only after init.
	/// </summary>
	private MessageWindowHandler.DataMessageWindow initData;
	private MessageRegisterHelper msgRegHelper;
	private bool reposition;
	private ButtonClickEvent callbackOnFinished;

	public class DataMessageWindow : WindowObject {	
		public float duration;
		public ButtonClickEvent callbackOnFinished;
		/// <summary>
		/// A value of -1 or any negative number hides the coin display; zero or more shows it.
		/// </summary>
		public int gameCoinNum = -1;
	}

	/// <summary>
	/// Listeners go through the helper so that OnDestroy can remove all of them at once.
	/// </summary>
	protected override void OnAwake() {
		msgRegHelper = new MessageRegisterHelper(Messenger);
		msgRegHelper.register(new Listener("WindowMessage.Init", gameObject, "init"));
		msgRegHelper.register(new Listener("WindowMessage.OnFinished", gameObject, "msgOnFinished"));
	}
	
	protected override void OnDestroy() {
		msgRegHelper.unregisterAll();
	}

	void Start() {
	}

	void Update() {
		updateReposition();
	}
	void updateReposition()
	{
		if (reposition)
		{
			reposition = false;

			// Layout waits until the frame after init is flagged, reading widths at that point.
			if (initData.gameCoinNum >= 0)
			{
				doRepositionGameCoin();
			} else {
				doRepositionLabelContent();
			}
		}
	}

	void doRepositionGameCoin()
	{
		if (content != null && gameCoinNumCtrl != null)
		{
			// Centres the coin and label pair. Example: coin width 40, content width 100 and gap
			// 15 give a total of 155. The coin is placed at -77 because of integer division, and
			// the content at -77 + 40 + 15 = -22.
			int totalWidth = gameCoinNumCtrl.getWidth() + content.width + UI_GAP;

			Vector3 pos = gameCoinNumCtrl.transform.localPosition;
			pos.x = 0 - totalWidth / 2;
			gameCoinNumCtrl.transform.localPosition = pos;

			pos = content.transform.localPosition;
			pos.x = gameCoinNumCtrl.transform.localPosition.x + gameCoinNumCtrl.getWidth() + UI_GAP;
			content.transform.localPosition = pos;

		}
	}

	void doRepositionLabelContent()
	{
		if (content != null)
		{
			Vector3 pos = content.transform.localPosition;
			// Example: a width of 100 puts the label at x -50, centred on zero.
			pos.x = 0 - content.width / 2;
			content.transform.localPosition = pos;
		}
	}

	private void removeCallbackOnFinished()
	{
		try
		{
			// Removing a new delegate for slideOut still works, because delegate removal matches
			// by target and method. Exceptions are ignored, which covers the first init when
			// initData is null.
			callbackOnFinished -= initData.callbackOnFinished;
			callbackOnFinished -= new ButtonClickEvent(slideOut);
		} catch{ }
	}

	private void reset() {

		removeCallbackOnFinished();

	}
	protected override void init(ObjectMessage objMsg) {
		// Clears callbacks from any earlier init so that repeated inits do not stack.
		reset();
		base.init (objMsg);
		initData = (DataMessageWindow)objMsg.obj;
		callbackOnFinished += initData.callbackOnFinished;
		callbackOnFinished += new ButtonClickEvent(slideOut);
		reposition = true;

		if (initData.gameCoinNum >= 0)
		{
			if (gameCoinNumCtrl != null)
			{
				gameCoinNumCtrl.gameObject.SetActive(true);
				gameCoinNumCtrl.setLabelNum(initData.gameCoinNum);
			}
		} else {
			if (gameCoinNumCtrl != null)
			{
				gameCoinNumCtrl.gameObject.SetActive(false);
			}
		}

		if (timerBase != null)
		{
			timerBase.StartTimer(initData.duration);
		}

	}

	protected virtual void msgOnFinished(Message msg) {
		if (callbackOnFinished != null) {
			callbackOnFinished();
		}
	}

	private void slideOut() {	//should not change to using Windows Container's function to close.
		Messenger.SendToListeners(new Message("WindowMessage.Display","false"), null);
	}

}
