using UnityEngine;

namespace FSM
{
	/// <summary>
	/// One node of a behaviour graph. A state lives on its own child object under the machine, which
	/// activates that object on entry and deactivates it on exit; the state and its transitions do
	/// their work in OnEnable, Update and OnDisable. Transitions are components on the same object.
	/// </summary>
	public class State : MonoBehaviour
	{
		/// <summary>
		/// Nothing to set up here; kept so that subclasses hiding Awake can call base.Awake().
		/// </summary>
		protected void Awake()
		{
		}

		public virtual bool IsDone()
		{
			return false;
		}

		/// <summary>
		/// Called by the machine right after the node is activated.
		/// </summary>
		public virtual void OnEnter()
		{
		}

		/// <summary>
		/// The first enabled transition on this object, in component order, that is ready; null if
		/// none is.
		/// </summary>
		public virtual Transition GetFirstReadyTransition()
		{
			foreach (Transition transition in GetComponents<Transition>()) {
				if (transition.enabled && transition.IsReady()) {
					return transition;
				}
			}
			return null;
		}
	}
}
