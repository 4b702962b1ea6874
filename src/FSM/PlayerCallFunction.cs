using UnityEngine;

/// <summary>
/// PlayerCallFunction
/// </summary>
/// <remarks>
/// Local state for generic player state machine.  Calls a function on the player.
/// </remarks>
namespace FSM
{
    /// <summary>
    /// State that calls a method on the player by name through SendMessage when it is entered.
    /// </summary>
    public class PlayerCallFunction : State
    {
        public string				functionName;

        void OnEnable()
        {
            PlayerController player = PlayerController.instance;
            if (player != null && functionName != string.Empty)
            {
                player.SendMessage(functionName);
            }
        }
    }
}
