/*
 * Runs the honor list scene through a three-state machine in which each state registers
 * OnStateChanged. Start adds None, Init and Show and enters None. None runs
 * OnRequestHonorListSuccess with no response data, which waits one frame and then enters Init.
 * Init broadcasts BattlePvpHonorList.StateChanged with "Init", and Show does nothing.
 */
using UnityEngine;
using System.Collections;
using Velnelix.ServerAccess;

public class BattlePvpHonorListManager : MonoBehaviour {
	public enum State {
		None,
		Init, 
		Show,
	}

	protected StateManager stateManager;

	void Start() {
		Init();
	}

	void Init() {
		InitState();
	}

	void InitState() {
		this.stateManager = new StateManager();
		this.stateManager.addState(State.None.ToString(), this.stateManager.nextStep, OnStateChanged, this.stateManager.nextStep);
		this.stateManager.addState(State.Init.ToString(), this.stateManager.nextStep, OnStateChanged, this.stateManager.nextStep);
		this.stateManager.addState(State.Show.ToString(), this.stateManager.nextStep, OnStateChanged, this.stateManager.nextStep);
		SetState(State.None);
	}

	void OnStateChanged() {
		// The current state name is parsed back to the enum, ignoring case.
		State state = (State)System.Enum.Parse(typeof(State), this.stateManager.currentState.stateName, true);
		switch (state) {
		case State.None:
			StartCoroutine(this.OnRequestHonorListSuccess(null));
			break;
		case State.Init:
			MessageManager.Instance.SendToListeners(new Message("BattlePvpHonorList.StateChanged", state.ToString()), null);
			break;
		case State.Show:
			break;
		}
	}

	IEnumerator OnRequestHonorListSuccess(ResponseData respData) {
		yield return new WaitForSeconds(0);
		SetState(State.Init);
	}

	void SetState(State newState) {
		this.stateManager.changeState(newState.ToString());
	}
}
