/*
 * Runs the handler registered for a from-to pair of states whenever ChangeState makes that move.
 */
using UnityEngine;
using System.Collections.Generic;

public class VelnelixStateMachine  {

	public delegate void StateHandler();

	/// <summary>
	/// Static, so the current state is shared by all instances, while each instance keeps its own
	/// handler table.
	/// </summary>
	static string _currentState;
	
	public static string currentState {
		get {
			return _currentState;
		}
	}
	
	Dictionary<string, Dictionary<string, StateHandler>> states = new Dictionary<string, Dictionary<string, StateHandler>>();
	
	public void AddState(string startState, string nextState, StateHandler stateHandler) {
		if (!states.ContainsKey(startState)) {
			states[startState] = new Dictionary<string, StateHandler>();
		}
		
		if (!states[startState].ContainsKey(nextState)) {
			states[startState][nextState] = stateHandler;
		} else {
			// Registering the same pair again chains the delegates, so both run in the order they
			// were added.
			states[startState][nextState] += stateHandler;
		}
	}
	
	public void ChangeState(string nextState) {
		string lastState = _currentState;
		
		_currentState = nextState;
		
		// The first change, from null, runs no handler and logs nothing.
		if (lastState != null && states.ContainsKey(lastState) && states[lastState].ContainsKey(nextState)) {
			states[lastState][nextState]();
		} else if (lastState != null) {
			UnityEngine.Debug.LogWarning("State Handler is not found for \"" + lastState + "\" => \"" + nextState + "\"");
		}
	}
}
