/*
 * When this FSM state is enabled, asks the Enemy found above it in the hierarchy to fire an
 * animation trigger, sending the robot or alt message depending on form. Awake finds the Enemy and
 * builds the payload once, and OnEnable sends it on every enable.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FSM
{
    public class PlayAnimationOnEnemyState : State
    {
        public string animationName;
        public CharacterForm form;

        private GameObject enemyParent;
        private Dictionary<string, object> data;

        private void Awake()
        {
            base.Awake();

            Enemy enemyComponent = Utilities.GetComponentInParents<Enemy>(transform); ;

            if (enemyComponent != null)
            {
                enemyParent = enemyComponent.gameObject;
            }

            data = new Dictionary<string, object>(1);
            // The name is copied here, so later changes to animationName are not sent.
            data["trigger"] = animationName;
        }

        private void OnEnable()
        {
            SendMessage();
        }

        private void SendMessage()
        {
            // The method we need to call depends on which form the Enemy is in
            // So compute the correct function name
            string functionName = form == CharacterForm.Robot ? "TriggerBotAnimation" : "TriggerAltAnimation";

            if (enemyParent != null)
            {
                enemyParent.SendMessage(functionName, data, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
