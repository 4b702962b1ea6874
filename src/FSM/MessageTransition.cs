using UnityEngine;

namespace FSM
{
	/// <summary>
	/// Ready once the machine is sent this transition's message (StateMachine.SendFSMMessage) while
	/// its state is the current one, as the player's chain-attack graph moves on FIRE_ATTACK,
	/// ATTACK_HIT, ATTACK_MISS and ANIM_DONE. A message sent before the state was entered is not kept.
	/// </summary>
	public class MessageTransition : Transition
	{
		public string message;

		bool received;

		void OnEnable()
		{
			received = false;
		}

		void OnFSMMessage(string sent)
		{
			if (sent == message) {
				received = true;
			}
		}

		public override bool IsReady()
		{
			return received;
		}
	}
}
