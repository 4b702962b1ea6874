/*
 * Tracks a set of active states as bit flags in one integer, so several states can be active at
 * once. Entering a state can be refused when any active state is in its forbidden mask, and states
 * with a positive duration get timers that Update counts down to end them. The enter and exit
 * delegates from Init fire on each change made through AttemptSetState or AttemptEndState, but
 * ClearStates changes the mask without calling them.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateMachine : MonoBehaviour {
	public class StateDef {
		public int state;
		/// <summary>
		/// A bit mask of states that block entering this one.
		/// </summary>
		public int forbiddenTransitions;
		public float duration;
	}
	
	private class StateTimer {
		public int state;
		public float timer;
	}

	protected int activeStates;
	private Dictionary<int, StateDef> stateDefs;
	private EnterStateDelegate onEnterStateDelegate = null;
	private ExitStateDelegate onExitStateDelegate = null;
	
	List<StateTimer> stateTimers = new List<StateTimer>();
	
	public void Init (Dictionary<int, StateDef> initDefs, EnterStateDelegate enterDelegate, ExitStateDelegate exitDelegate) {
		stateDefs = initDefs;
		onEnterStateDelegate = enterDelegate;
		onExitStateDelegate = exitDelegate;
	}
	
	/// <summary>
	/// Leaves stateDefs unset, so getStateDef has to be overridden to supply definitions.
	/// </summary>
	public void Init (EnterStateDelegate enterDelegate, ExitStateDelegate exitDelegate) {
		onEnterStateDelegate = enterDelegate;
		onExitStateDelegate = exitDelegate;
	}
	
	public virtual StateDef getStateDef(int state) {
		// A state with no definition makes the dictionary indexer throw.
		return stateDefs[state];
	}
	
	// Attempts to set a new state, but can be blocked by forbidden transitions
	public bool AttemptSetState(int newState) {
		// Blocked if any bit is shared: with forbiddenTransitions 0b0110 and activeStates 0b0010,
		// the result is false.
		if (InState(getStateDef(newState).forbiddenTransitions)) {
			return false;
		}
		
		EnterState(newState);
		return true;
	}
	
	public void AttemptEndState(int endingState) {
		if (InState(endingState))
			ExitState(endingState);
	}
	
	private void EnterState(int startingState) {
		activeStates |= startingState;
		StateDef sd = getStateDef(startingState);
		// Entering a timed state that is already active adds a second timer.
		if (sd.duration > 0f) {
			stateTimers.Add( new StateTimer() {
				state = startingState,
				timer = sd.duration
			} );
		}
		if (onEnterStateDelegate != null) onEnterStateDelegate(startingState);
	}
	
	private void ExitState(int endingState) {
		// XOR clears the bits because AttemptEndState only calls this while InState is true.
		activeStates ^= endingState;
		if (onExitStateDelegate != null) onExitStateDelegate(endingState);
		
		// clear any timers ending early
		for (int i = 0; i < stateTimers.Count; i++) {
			StateTimer st = stateTimers[i];
			if (st.state == endingState) {
				stateTimers.RemoveAt(i);
				// Stepping back keeps the next entry from being skipped after removal.
				i--;
			}
		}
	}
	
	public bool InState(int checkState) {
		return ((activeStates & checkState) != 0);
	}
	
	/// <summary>
	/// Replaces the whole mask and drops all timers.
	/// </summary>
	public void ClearStates(int setState) {
		activeStates = setState;
		// clear any timers after the state is forcefully changed
		stateTimers.Clear();
	}
	
	public virtual void Update () {
		for (int i = 0; i < stateTimers.Count; i++) {
			StateTimer st = stateTimers[i];
			st.timer -= Time.deltaTime;
			if (st.timer <= 0f) {
				stateTimers.RemoveAt(i);
				// The timer is removed before AttemptEndState, which also prunes timers for that
				// state.
				i--;
				AttemptEndState(st.state);
			}
		}
	}
	
	public virtual void DebugLogStates () { }
}
