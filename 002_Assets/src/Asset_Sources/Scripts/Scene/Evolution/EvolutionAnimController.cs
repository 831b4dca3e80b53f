/*
 * Plays the evolution animation panel as a chain of named states. A start message resets the panel
 * and base unit, fades the base unit in, holds it while its effect shows, fades it out, then moves
 * the panel to x 900 and sends the finish messages. Each state's handlers either call
 * nextStateStep so the StateManager advances, or start a fade tween whose named callback on this
 * object moves to the next state. Those callbacks count completions against requiredUnitCount
 * before moving on. OnAwake must build the state manager before messages arrive through the
 * listeners registered in OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;



public class EvolutionAnimController : MessageBehaviour {


	public List<GameObject>		listRequiredUnits = new List<GameObject>();
	public GameObject			baseUnit;
	/// <summary>
	/// Kept hidden except during STATE_ANIM; at init its particles are cleared and it is switched
	/// off.
	/// </summary>
	public GameObject			baseUnitEffect;



	protected override void OnAwake() {
		base.OnAwake();

		initStateManager();
	}

	protected virtual void OnEnable() {
		registerListeners();
	}
	protected virtual void OnDisable() {
		unregisterListeners();
	}


	protected virtual void registerListeners() {
		// A new helper is made on every enable, and unregisterAll on disable drops what it
		// registered, so messages arrive only while this component is enabled; the third argument
		// names the method called on this object.
		msgRegHelper = new MessageRegisterHelper(this.Messenger);
		msgRegHelper.register(new Listener("Evolution.StartAnimPanel", this.gameObject, "msgStartAnimPanel"));
		msgRegHelper.register(new Listener("CommonUI.DisplayNextContent", this.gameObject, "msgDisplayNextContent"));
	}
	protected virtual void unregisterListeners() {
		msgRegHelper.unregisterAll();
	}




	protected StateManager		stateManager;
	protected MessageRegisterHelper		msgRegHelper;



	protected const string	STATE_INIT 		= "StateInit";
	protected const string	STATE_SLIDE_IN 	= "StateSlideIn";
	protected const string	STATE_FADE_IN 	= "StateFadeIn";
	protected const string	STATE_ANIM 		= "StateAnim";
	protected const string	STATE_FADE_OUT 	= "StateFadeOut";

	/// <summary>
	/// Copied into requiredUnitCount at each start; with the default 1, the first completed tween
	/// of a phase is enough to advance.
	/// </summary>
	public int				testRequiredUnit = 1;

	protected const float	ALPHA_0			= 0.0f;
	protected const float	ALPHA_1			= 1.0f;

	protected int			requiredUnitCount;
	protected int			initCounter;
	protected int			fadeInCounter;




	protected virtual void initStateManager() {
		stateManager = new StateManager();

		StateBase state = null;

		// Each state gets entering, entered and leaving handlers; the names passed here are what
		// changeState is given later.
		state = new StateBase(STATE_INIT
							 ,new StateBase.StatusHandler(enteringStateInit)
		                     ,new StateBase.StatusHandler(enteredStateInit)
		                     ,new StateBase.StatusHandler(leavingStateInit)
		                     );
		stateManager.addState(state);

		state = new StateBase(STATE_SLIDE_IN
							  ,new StateBase.StatusHandler(enteringStateFadeIn)
		                      ,new StateBase.StatusHandler(enteredStateFadeIn)
		                      ,new StateBase.StatusHandler(leavingStateFadeIn)
		                      );
		stateManager.addState(state);

		state = new StateBase(STATE_FADE_IN
							  ,new StateBase.StatusHandler(enteringStateFadeIn)
							  ,new StateBase.StatusHandler(enteredStateFadeIn)
		                      ,new StateBase.StatusHandler(leavingStateFadeIn)
		                      );
		stateManager.addState(state);

		state = new StateBase(STATE_ANIM
							  ,new StateBase.StatusHandler(enteringStateAnim)
		                      ,new StateBase.StatusHandler(enteredStateAnim)
		                      ,new StateBase.StatusHandler(leavingStateAnim)
		                      );
		stateManager.addState(state);

		state = new StateBase(STATE_FADE_OUT
							  ,new StateBase.StatusHandler(enteringStateFadeOut)
		                      ,new StateBase.StatusHandler(enteredStateFadeOut)
		                      ,new StateBase.StatusHandler(leavingStateFadeOut)
		                      );
		stateManager.addState(state);
	}


	private void msgStartAnimPanel(Message msg) {
		stateManager.changeState(STATE_INIT);
	}

	private void msgDisplayNextContent(Message msg) {
		// Lets another part of the UI push the state manager on by one step from outside.
		nextStateStep();
	}



	/// <summary>
	/// 各State
	/// </summary>

	private void enteringStateInit() {
		// The panel is looked up by its scene name each time; if it is absent, the rest of the
		// reset still runs.
		GameObject obj = GameObject.Find("3.Anim Panel");
		if (obj != null) {
			Vector3		vec = obj.transform.localPosition;
			vec.x = 0.0f;

			obj.transform.localPosition = vec;
		}

		requiredUnitCount = testRequiredUnit;
		initCounter = 0;

		if (baseUnitEffect != null) {
			clearParticleSystem(baseUnitEffect);

			baseUnitEffect.SetActive(false);
		}

		nextStateStep();
	}
	private void enteredStateInit() {
		// Leaves baseUnit at alpha 0 so the later fade-in starts from invisible; onInitFinished
		// runs when the tween completes.
		PowerUpAnimController.playTweenFadeTo(baseUnit, ALPHA_0, 0.0f, 0.01f, this.gameObject, "onInitFinished");
	}
	private void leavingStateInit() {
		nextStateStep();
	}
	private void enteringStateSlideIn() {
		Messenger.SendToListeners(new Message("Evolution.DisplayAnimPanel", "true"), null);
	}
	private void enteredStateSlideIn() {
		stateManager.changeState(STATE_FADE_IN);
	}
	private void leavingStateSlideIn() {
		nextStateStep();
	}
	private void enteringStateFadeIn() {
		// Reset here rather than at init, so every entry into a fade-in state counts afresh.
		fadeInCounter = 0;
		nextStateStep();
	}
	private void enteredStateFadeIn() {
		PowerUpAnimController.playTweenFadeTo(baseUnit, ALPHA_1, 0.0f, 0.3f, this.gameObject, "onFadeInFinished");
	}
	private void leavingStateFadeIn() {
		nextStateStep();
	}
	private void enteringStateAnim() {
		nextStateStep();
	}
	private void enteredStateAnim() {
		if (baseUnitEffect != null) {
			baseUnitEffect.SetActive(true);
		}

		// baseUnit is already at alpha 1 after fade-in, so this 2-second tween acts as a timed
		// hold while the effect plays, ending in onAnimFinished.
		PowerUpAnimController.playTweenFadeTo(baseUnit, ALPHA_1, 0.0f, 2.0f, this.gameObject, "onAnimFinished");
	}
	private void leavingStateAnim() {
		if (baseUnitEffect != null) {
			baseUnitEffect.SetActive(false);
		}

		// Hides the effect and quickly fades baseUnit out; leavingAnimFinished then advances the
		// state manager.
		PowerUpAnimController.playTweenFadeTo(baseUnit, ALPHA_0, 0.0f, 0.05f, this.gameObject, "leavingAnimFinished");
	}
	private void enteringStateFadeOut() {
		GameObject obj = GameObject.Find("3.Anim Panel");
		if (obj != null) {
			Vector3		vec = obj.transform.localPosition;
			vec.x = 900;

			obj.transform.localPosition = vec;
		}

		nextStateStep();
	}
	private void enteredStateFadeOut() {
		Messenger.SendToListeners(new Message("EvolutionAnim.FirstScreenFinished", string.Empty), null);
		Messenger.SendToListeners(new Message("Evolution.AnimFinished", string.Empty), null);
	}
	private void leavingStateFadeOut() {
		nextStateStep();
	}




	private void nextStateStep() {
		stateManager.nextStep();
	}




	#region 各项动作完成

	private void onInitFinished() {
		initCounter++;

		// Example: testRequiredUnit 1 makes requiredUnitCount 1, so the first callback brings
		// initCounter to 1 and moves to STATE_FADE_IN.
		if (initCounter >= requiredUnitCount) {
			onAllInitFinished();
		}
	}

	private void onAllInitFinished() {
		stateManager.changeState(STATE_FADE_IN);
	}

	private void onFadeInFinished() {
		fadeInCounter++;

		if (fadeInCounter >= requiredUnitCount) {
			onAllFadeInFinished();
		}
	}

	private void onAllFadeInFinished() {
		stateManager.changeState(STATE_ANIM);
	}

	private void onAnimFinished() {
		onAllAnimFinished();
	}

	private void onAllAnimFinished() {
		stateManager.changeState(STATE_FADE_OUT);
	}

	private void leavingAnimFinished() {
		nextStateStep();
	}

	#endregion



	/// <summary>
	/// Clears particles on the target and recursively on every descendant; the caller checks the
	/// target for null, since the first property access would throw otherwise.
	/// </summary>
	private void clearParticleSystem(GameObject target) {

		if (target.particleSystem != null) {
			target.particleSystem.Clear();
		}

		foreach(Transform child in target.transform) {
			clearParticleSystem(child.gameObject);
		}
	}
}
