/*
 * Plays a power-up animation in which material units fade in, fly onto a base unit and merge into
 * it, then announces the end with a "UnitPowerUp.PowerUpAnimFinished" message. An init message
 * first supplies the material unit ids, which set how many material slots are shown. A start
 * message then runs a state manager through init, fade in, move to, effect and next panel. Fade
 * and move tweens report each completion back to this object by method name. Shared counters
 * compare those completions with counterRequired to decide when a state is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUpAnimController : MessageBehaviour
{
	protected const string STATE_INIT = "StateInit";
	protected const string STATE_FADE_IN = "StateFadeIn";
	protected const string STATE_MOVE_TO = "StateMoveTo";
	protected const string STATE_EFFECT = "StateEffect";
	protected const string STATE_NEXT_PANEL = "StateNextPanel";
	
	public GameObject baseUnit;
	public List<GameObject> listMaterials = new List<GameObject>();
	/// <summary>
	/// Holds each material's starting local position, in list order, so resetPosition can undo the
	/// move tweens before a replay.
	/// </summary>
	protected List<Vector3> listPosBackup = new List<Vector3>();
	
	protected MessageRegisterHelper msgRegHelper;
	/// <summary>
	/// Cursor used by getNextMaterialGameObj; -1 means nothing has been handed out yet.
	/// </summary>
	protected int materialIndex = -1;
	protected int counterFadeInFinished = 0;
	protected int counterMoveToFinished = 0;
	/// <summary>
	/// Number of material slots in use, taken from the init data; it bounds both the iteration and
	/// the completion checks.
	/// </summary>
	protected int counterRequired = 0;
	protected DataPowerUpAnimInit dataInit;
	protected StateManager stateManager;
	
	#region override functions
	protected override void OnAwake ()
	{
		base.OnAwake ();
		
		// Handlers are registered by method-name strings, so renaming a handler means updating its
		// string here.
		msgRegHelper = new MessageRegisterHelper (Messenger);
		msgRegHelper.register (new Listener ("UnitPowerUp.InitPowerUpAnim", gameObject, "msgInitPowerUpAnim"));
		msgRegHelper.register (new Listener ("UnitPowerUp.StartPowerUpAnim", gameObject, "msgStartPowerUpAnim"));
		
		// Runs before any tween has moved the materials, so the backups are the authored
		// positions.
		foreach (GameObject material in listMaterials)
		{
			listPosBackup.Add (material.transform.localPosition);
		}
		
		initStateManager();
	}
	
	protected virtual void OnDestroy()
	{
		msgRegHelper.unregisterAll();
	}
	#endregion
	
	#region state manager related functions
	/// <summary>
	/// All five states are registered here, but nothing runs until msgStartPowerUpAnim switches to
	/// STATE_INIT.
	/// </summary>
	protected virtual void initStateManager()
	{
		stateManager = new StateManager ();
		StateBase state = null;
		
		// state: init
		state = new StateBase (STATE_INIT, enteringStateInit, enteredStateInit, leavingStateInit);
		stateManager.addState (state);
		
		// state: fade in
		state = new StateBase (STATE_FADE_IN, enteringStateFadeIn, enteredStateFadeIn, leavingStateFadeIn);
		stateManager.addState (state);
		
		// state: move to
		state = new StateBase (STATE_MOVE_TO, enteringStateMoveTo, enteredStateMoveTo, leavingStateMoveTo);
		stateManager.addState (state);
		
		// state: effect
		state = new StateBase (STATE_EFFECT, enteringStateEffect, enteredStateEffect, leavingStateEffect);
		stateManager.addState (state);
		
		// state: next panel
		state = new StateBase (STATE_NEXT_PANEL, enteringStateNextPanel, enteredStateNextPanel, leavingStateNextPanel);
		stateManager.addState (state);
	}
	
	/// <summary>
	/// Clears counters, restores positions and hides everything before the fade-in starts, so a
	/// second run starts from the same visual state.
	/// </summary>
	private void enteringStateInit()
	{
		resetCounter();
		resetGameObjParams();
		nextStateStep();
	}
	
	private void enteredStateInit()
	{
		stateManager.changeState (STATE_FADE_IN);
	}
	
	private void leavingStateInit()
	{
		nextStateStep();
	}
	
	private void enteringStateFadeIn()
	{
		nextStateStep();
	}
	
	private void enteredStateFadeIn()
	{
		// The base unit fades in at once, with no callback, so only material fades count toward
		// leaving this state.
		playTweenFadeTo (baseUnit, 1, 0, 0.3f);
		
		float delay = 0;
		resetMaterialGameObjIndex();
		// Each material's delay is raised before it is fetched, so with three materials the delays
		// are 0.2, 0.4 and 0.6 seconds. With counterRequired at zero, no tween starts here and
		// onCountStateFadeIn is never called.
		while (true)
		{
			delay += 0.2f;
			GameObject material = getNextMaterialGameObj();
			if (material == null)
			{
				break;
			}
			playTweenFadeTo (material, 1, delay, 0.5f, gameObject, "onCountStateFadeIn");
		}
	}
	
	private void leavingStateFadeIn()
	{
		nextStateStep();
	}
	
	private void enteringStateMoveTo()
	{
		nextStateStep();
	}
	
	private void enteredStateMoveTo()
	{
		float delay = 0;
		int counter = 0;
		// Only the first counterRequired materials move, each to local (0, 0) and staggered by 0.3
		// seconds: 0, 0.3, 0.6 for three.
		foreach (GameObject material in listMaterials)
		{
			if (counter >= counterRequired)
			{
				break;
			}
			playTweenMoveTo (material, 0, 0, delay, 0.5f, "onMoveToFinished");
			delay += 0.3f;
			counter++;
		}
	}
	
	private void leavingStateMoveTo()
	{
		nextStateStep();
	}
	
	private void enteringStateEffect()
	{
		nextStateStep();
	}
	
	private void enteredStateEffect()
	{
		stateManager.changeState (STATE_NEXT_PANEL);
	}
	
	private void leavingStateEffect()
	{
		nextStateStep();
	}
	
	private void enteringStateNextPanel()
	{
		nextStateStep();
	}
	
	private void enteredStateNextPanel()
	{
		Messenger.SendToListeners (new Message ("UnitPowerUp.PowerUpAnimFinished"));
		Debug.Log("enteredStateNextPanel()");
	}
	
	private void leavingStateNextPanel()
	{
		nextStateStep();
	}
	#endregion
	
	#region message handler
	/// <summary>
	/// Near-instant fades to alpha 0 hide the base unit and every material slot, including inactive
	/// ones.
	/// </summary>
	private void msgHideAllPowerUpAnimUnit(Message msg)
	{
		playTweenFadeTo(baseUnit, 0, 0, 0.0001f);
		foreach (GameObject material in listMaterials)
		{
			playTweenFadeTo(material, 0, 0, 0.0001f);
		}
	}

	private void msgInitPowerUpAnim(ObjectMessage objMsg)
	{
		// The object payload is cast without a check, so the message must carry a
		// DataPowerUpAnimInit.
		dataInit = (DataPowerUpAnimInit)objMsg.obj;
		counterRequired = dataInit.materialUnitIds.Count;
		
		// The base unit is hidden now and only fades in once the start message arrives.
		playTweenFadeTo (baseUnit, 0, 0, 0.001f);
		
		int counter = 0;
		DataUnitBase targetData = null;
		foreach (GameObject material in listMaterials)
		{
			// Slots beyond the number of ids are deactivated. Active ones receive their unit id
			// through a set-up message and are made transparent.
			if (counter < counterRequired)
			{
				material.SetActive(true);
				targetData = new DataUnitBase();
				targetData.unit_id = dataInit.materialUnitIds [counter];
				Messenger.SendToListeners(new ObjectMessage("UnitPowerUp.SetUpAnimMaterial", targetData), material);
				playTweenFadeTo (material, 0, 0, 0.001f);
			}
			else
			{
				material.SetActive(false);
			}
			counter++;
		}
	}
	
	private void msgStartPowerUpAnim(Message msg)
	{
		stateManager.changeState (STATE_INIT);
	}
	#endregion
	
	#region tween related functions
	private void playTweenMoveTo (GameObject targetGameObj, float newX, float newY, float delay, float seconds, string onCompleteMethodName)
	{
		if (targetGameObj != null)
		{
			Hashtable tweenProps = new Hashtable();
			tweenProps.Add ("islocal", true);
			tweenProps.Add ("x", newX);
			tweenProps.Add ("y", newY);
			tweenProps.Add ("delay", delay);
			tweenProps.Add ("easetype", "easeInBack");
			tweenProps.Add ("time", seconds);
			// A completion callback is added only when a method name is given; the callback target
			// is this object.
			if (onCompleteMethodName != null && onCompleteMethodName != string.Empty)
			{
				tweenProps.Add ("oncomplete", onCompleteMethodName);
				tweenProps.Add ("oncompletetarget", gameObject);
			}
			iTween.MoveTo (targetGameObj, tweenProps);
		}
	}
	
	private void playTweenScaleTo (GameObject targetGameObj, float newX, float newY, float delay, float seconds)
	{
		if (targetGameObj != null)
		{
			Hashtable tweenProps = new Hashtable();
			tweenProps.Add ("islocal", true);
			tweenProps.Add ("x", newX);
			tweenProps.Add ("y", newY);
			tweenProps.Add ("delay", delay);
			tweenProps.Add ("easetype", "easeOutBack");
			tweenProps.Add ("time", seconds);
			iTween.ScaleTo (targetGameObj, tweenProps);
		}
	}
	
	/// <summary>
	/// Static, so callers must pass the object that owns the completion method. This overload adds
	/// no callback.
	/// </summary>
	public static void playTweenFadeTo (GameObject targetGameObj, float newAlpha, float delay, float seconds)
	{
		playTweenFadeTo (targetGameObj, newAlpha, delay, seconds, null, string.Empty);
	}
	public static void playTweenFadeTo (GameObject targetGameObj, float newAlpha, float delay, float seconds, GameObject methodGameObj, string onCompleteMethodName)
	{
		if (targetGameObj != null)
		{
			Hashtable tweenProps = new Hashtable();
			tweenProps.Add ("alpha", newAlpha);
			tweenProps.Add ("delay", delay);
			tweenProps.Add ("easetype", "easeInQuart");
			tweenProps.Add ("time", seconds);
			if (onCompleteMethodName != null && onCompleteMethodName != string.Empty)
			{
				tweenProps.Add ("oncomplete", onCompleteMethodName);
				tweenProps.Add ("oncompletetarget", methodGameObj);
			}
			iTween.FadeTo (targetGameObj, tweenProps);
		}
	}
	
	private void onMoveToFinished()
	{
		counterMoveToFinished++;
		// The base unit grows with each arrival: 1.3 after the first, 1.6 after the second, and so
		// on.
		float tempScale = 1.0f + (0.3f * counterMoveToFinished);
		playTweenScaleTo (baseUnit, tempScale, tempScale, 0, 0.3f);
		// An exact match means the final state change runs once, when the last moving material
		// arrives.
		if (counterMoveToFinished == counterRequired)
		{
			onStateMoveToAnimFinished();
		}
	}
	
	private void onCountStateFadeIn()
	{
		counterFadeInFinished++;
		// Uses >=, so extra callbacks past the count call onStateFadeInAnimFinished again.
		if (counterFadeInFinished >= counterRequired)
		{
			onStateFadeInAnimFinished();
		}
	}
	
	private void onStateFadeInAnimFinished()
	{
		stateManager.changeState (STATE_MOVE_TO);
	}
	
	private void onStateMoveToAnimFinished()
	{
		// Only the base unit's fade carries a callback. Its completion, about 0.8 seconds later,
		// moves on to STATE_EFFECT while the unit also scales up to 6.
		playTweenFadeTo (baseUnit, 0, 0.3f, 0.5f, gameObject, "onFinalFadeToFinished");
		playTweenScaleTo (baseUnit, 6, 6, 0.3f, 1f);
		
		resetMaterialGameObjIndex();
		while (true)
		{
			GameObject material = getNextMaterialGameObj();
			if (material == null)
			{
				break;
			}
			playTweenFadeTo (material, 0, 0, 0.1f);
		}
	}
	
	private void onFinalFadeToFinished()
	{
		stateManager.changeState (STATE_EFFECT);
	}
	#endregion
	
	#region count & reset related functions
	private void resetMaterialGameObjIndex()
	{
		materialIndex = -1;
	}
	
	/// <summary>
	/// Returns listMaterials[0] through listMaterials[counterRequired - 1] in order, then null.
	/// Callers must call resetMaterialGameObjIndex first.
	/// </summary>
	private GameObject getNextMaterialGameObj()
	{
		if (materialIndex < counterRequired - 1)
		{
			materialIndex++;
			return listMaterials[materialIndex];
		}
		else
		{
			return null;
		}
	}
	
	private void resetCounter()
	{
		counterFadeInFinished = 0;
		counterMoveToFinished = 0;
	}
	
	private void resetPosition()
	{
		int counter = 0;
		foreach (GameObject material in listMaterials)
		{
			// Relies on listMaterials keeping the same order and length as when listPosBackup was
			// filled in OnAwake.
			material.transform.localPosition = listPosBackup[counter];
			counter++;
		}
		baseUnit.transform.localScale = Vector3.one;
	}
	
	private void resetGameObjParams()
	{
		resetPosition();
		// The scale is also set directly above. This near-instant tween additionally targets a
		// scale of 1.
		playTweenScaleTo (baseUnit, 1, 1, 0, 0.001f);
		msgHideAllPowerUpAnimUnit (null);
	}
	#endregion
	
	/// <summary>
	/// Every entering and leaving callback calls this, handing progress back to the state manager's
	/// nextStep.
	/// </summary>
	private void nextStateStep()
	{
		stateManager.nextStep ();
	}
}






/// <summary>
/// Init payload for msgInitPowerUpAnim. The number of materialUnitIds decides how many material
/// slots take part.
/// </summary>
public class DataPowerUpAnimInit
{
	public string baseUnitId = string.Empty;
	public List<string> materialUnitIds = new List<string>();
}
