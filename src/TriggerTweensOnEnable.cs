/*
 * Restarts every UITweener component on this object from its beginning each time the object is
 * enabled.
 */
using UnityEngine;

public class TriggerTweensOnEnable : MonoBehaviour {
    private UITweener[] tweeners;

    void Awake() { tweeners = GetComponents<UITweener>(); }

    void OnEnable() {
        for (int i = 0, imax = tweeners.Length; i < imax; ++i) {
            var tw = tweeners[i];
            tw.ResetToBeginning();
            tw.PlayForward();
        }
    }
}
