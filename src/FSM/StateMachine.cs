using System.Collections.Generic;
using UnityEngine;

namespace FSM
{
	/// <summary>
	/// Runs a graph of State nodes placed on child objects: only the current node's object is
	/// active. Each frame the current state is asked for its first ready transition and the machine
	/// moves to that transition's next state.
	/// </summary>
	public class StateMachine : MonoBehaviour
	{
		/// <summary>
		/// A state to jump to, from any state, when Interrupt is called with this name.
		/// </summary>
		[System.Serializable]
		public class InterruptTarget
		{
			public string name;
			public State state;
		}

		public State startState;
		public bool runOnStart;
		public List<InterruptTarget> interrupts = new List<InterruptTarget>();

		State current;
		bool running;

		/// <summary>
		/// Every node starts inactive; a node becomes active only while it is the current state.
		/// </summary>
		void Awake()
		{
			foreach (State state in GetComponentsInChildren<State>(true)) {
				if (state.gameObject != gameObject && state != current) {
					state.gameObject.SetActive(false);
				}
			}
		}

		void Start()
		{
			if (runOnStart && !running) {
				StartRunning();
			}
		}

		void Update()
		{
			if (!running || current == null) {
				return;
			}
			Transition transition = current.GetFirstReadyTransition();
			if (transition != null && transition.nextState != null) {
				Enter(transition.nextState);
			}
		}

		public void StartRunning()
		{
			StartAtState(startState);
		}

		public void StartAtState(State state)
		{
			JumpToState(state);
		}

		public void StopRunning()
		{
			running = false;
			Leave();
		}

		/// <summary>
		/// Leaves the current state, if any, and enters the given one; the machine runs from there.
		/// </summary>
		public void JumpToState(State state)
		{
			if (state == null) {
				Debug.LogError(name + ": no state to run");
				return;
			}
			running = true;
			Enter(state);
		}

		/// <summary>
		/// Hands the message to the current node: components there with an OnFSMMessage(string)
		/// method receive it.
		/// </summary>
		public void SendFSMMessage(string message)
		{
			if (running && current != null) {
				current.gameObject.SendMessage("OnFSMMessage", message, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// Jumps to the state registered under this name, whatever the current state; unknown names
		/// are ignored.
		/// </summary>
		public void Interrupt(string interruptName)
		{
			foreach (InterruptTarget target in interrupts) {
				if (target.name == interruptName && target.state != null) {
					JumpToState(target.state);
					return;
				}
			}
		}

		void Enter(State state)
		{
			Leave();
			current = state;
			// Re-entering the same state deactivates and reactivates it, so its OnEnable runs again.
			current.gameObject.SetActive(true);
			current.OnEnter();
		}

		void Leave()
		{
			if (current != null) {
				current.gameObject.SetActive(false);
				current = null;
			}
		}
	}
}
