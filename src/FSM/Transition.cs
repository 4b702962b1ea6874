using UnityEngine;

namespace FSM
{
	/// <summary>
	/// A polled condition on a state's object. When it is ready the machine moves to nextState, read
	/// after IsReady (some transitions choose it there). A ready transition without a next state
	/// keeps the machine where it is.
	/// </summary>
	public class Transition : MonoBehaviour
	{
		public State nextState;

		/// <summary>
		/// Nothing to set up here; kept so that subclasses hiding Awake can call base.Awake().
		/// </summary>
		protected void Awake()
		{
		}

		public virtual bool IsReady()
		{
			return false;
		}
	}
}
