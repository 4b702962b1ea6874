/*
 * A MonoBehaviour whose Start and Update hooks are empty, so it does nothing.
 */
using UnityEngine;
using FSM;

public class EnableComponentState : MonoBehaviour {

    void Start() {

    }

    void Update() {

    }
}
