/*
 * Runs the result screen as a fixed sequence of states: None, Init, MemberInfo, Exp, Reward,
 * RankUp, Buttons. It advances one step every half second. Each change is passed to the
 * StateManager by enum name and broadcast as a "BattlePvpResult.StateChanged" message, which frame
 * controllers listen for. The class also handles the retry message, starts the menu music, and
 * offers a helper that formats localized strings.
 */
using UnityEngine;

public class BattlePvpResultManager : MonoBehaviour
{
	public enum State
	{
		None,
		Init,
		MemberInfo,
		Exp,
		Reward,
		RankUp,
		Buttons
	}
	
	protected State _state;
	public static bool doRequest = false;
	/// <summary>
	/// Setting the property both stores the value and calls changeState with its name, so
	/// stateManager must exist before the first assignment.
	/// </summary>
	protected State state
	{
		get { return _state; }
		set
		{
			_state = value;
			stateManager.changeState(_state.ToString());
		}
	}
	
	protected StateManager stateManager;
	protected TimerBase timer;
	
	//-----------------------------------------------------
	
	private void Awake()
	{
		MessageManager.Register("BattlePvpResult.Skip", gameObject, HdrSkip);
		MessageManager.Register("BattlePvpResult.Again", gameObject, HdrAgain);
		
		// InitState starts the sequence immediately, so Init is reached during Awake.
		InitState();
		
		AudioCenter.player.PlayBGM("normal_ui");
	}
	
	private void Start()
	{
		StopwatchManager.StopStopwatch("BattlePvpResult", true);
	}
	
	private void OnDestroy()
	{
		MessageManager.Remove("BattlePvpResult.Skip", gameObject);
	}
	
	//-----------------------------------------------------
	
	private void InitState()
	{
		// Register state.
		this.stateManager = new StateManager();
		// These names must match State.ToString(), because the state setter looks states up by
		// that string. Each of the seven states gets the same three handlers.
		stateManager.addState(State.None.ToString(),
		                       new StateBase.StatusHandler(NextStateStep),
		                       new StateBase.StatusHandler(OnStateChanged),
		                       new StateBase.StatusHandler(NextStateStep));
		
		stateManager.addState(State.Init.ToString(),
		                       new StateBase.StatusHandler(NextStateStep),
		                       new StateBase.StatusHandler(OnStateChanged),
		                       new StateBase.StatusHandler(NextStateStep));
		
		stateManager.addState(State.MemberInfo.ToString(),
		                       new StateBase.StatusHandler(NextStateStep),
		                       new StateBase.StatusHandler(OnStateChanged),
		                       new StateBase.StatusHandler(NextStateStep));
		
		stateManager.addState(State.Exp.ToString(),
		                       new StateBase.StatusHandler(NextStateStep),
		                       new StateBase.StatusHandler(OnStateChanged),
		                       new StateBase.StatusHandler(NextStateStep));
		
		stateManager.addState(State.Reward.ToString(),
		                       new StateBase.StatusHandler(NextStateStep),
		                       new StateBase.StatusHandler(OnStateChanged),
		                       new StateBase.StatusHandler(NextStateStep));
		                       
		stateManager.addState(State.RankUp.ToString(),
		                       new StateBase.StatusHandler(NextStateStep),
		                       new StateBase.StatusHandler(OnStateChanged),
		                       new StateBase.StatusHandler(NextStateStep));
		
		stateManager.addState(State.Buttons.ToString(),
		                       new StateBase.StatusHandler(NextStateStep),
		                       new StateBase.StatusHandler(OnStateChanged),
		                       new StateBase.StatusHandler(NextStateStep));


		// Start.
		state = State.None;
		// Called directly rather than through the timer, so the move from None to Init is
		// immediate and the half-second cadence starts after it.
		OnTimeUp();
	}
	
	private void StartTimer()
	{
		// Re-armed after each step: Init at the start, then MemberInfo at 0.5 s, Exp at 1.0 s,
		// Reward at 1.5 s, RankUp at 2.0 s and Buttons at 2.5 s, with no timer after that.
		timer = TimerBase.Begin(gameObject, 0.5f, OnTimeUp);
	}
	
	private void OnTimeUp()
	{
		NextState();
		
		if (state != State.Buttons) {
			StartTimer();
		}
	}
	
	private void NextState()
	{
		// Buttons has no case and would fall back to None, but NextState is only called from
		// OnTimeUp, which stops re-arming once Buttons is reached.
		State newState = State.None;
		switch (state)
		{
			case State.None :
				newState = State.Init;
				break;
			case State.Init :
				newState = State.MemberInfo;
				break;
			case State.MemberInfo :
				newState = State.Exp;
				break;
			case State.Exp :
				newState = State.Reward;
				break;
			case State.Reward :
				newState = State.RankUp;
				break;
			case State.RankUp :
				newState = State.Buttons;
				break;
		}
		state = newState;
	}
	
	private void NextStateStep()
	{
		stateManager.nextStep();
	}
	
	private void OnStateChanged()
	{
		// The enum name is sent as the message value, so listeners compare it against
		// State.ToString().
		MessageManager.Send("BattlePvpResult.StateChanged", state.ToString());
	}
	
	//-----------------------------------------------------
	
	private void HdrSkip(Message msg)
	{
		
	}
	
	private void HdrAgain(Message msg)
	{
		// Returns to the PvP entrance scene.
		MessageManager.Send("Scene.ChangeWithLeaveAnimation", "sc_battle_pvp_entrance");
	}
	
	/// <summary>
	/// Localizationの文字列をFormatする 
	/// </summary>
	public static string LocStringFormat(string locStr, params object[] args) {
		// The localized template must have placeholders that fit the given args; string.Format
		// throws if it refers to an index that is not supplied.
		string locStrMsg = Localization.instance.Get(locStr);
		return string.Format(locStrMsg, args);
	}
}
