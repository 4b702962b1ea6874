/*
 * On enable, asks the input controller to restore tilt sensitivity.
 */
using UnityEngine;

namespace FSM
{
    public class InputRestoreTiltSensitivity : MonoBehaviour
    {
        void OnEnable()
        {
            InputController.instance.RestoreTiltSensitivity();
        }
    }
}
