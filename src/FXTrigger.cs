/*
 * Defines the base for components that fire timed effects. Each effect pairs a delay with a
 * TriggeredFX. Update accumulates delayTimer every frame for subclasses to compare against
 * triggerDelayTime. FireReadyFX drains a queue of effects whose delay has elapsed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof (Collider))]
public abstract class FXTrigger : MonoBehaviour
{
    [Serializable]
    public class FXParameters
    {
        public float timeDelay;
        public TriggeredFX fx;
    }

    public float triggerDelayTime = 0.0f;

    [SerializeField]
    protected List<FXParameters> effects;

    protected float delayTimer;

    protected virtual void Update()
    {
        delayTimer += Time.deltaTime;
    }

    /// <summary>
    /// Fires from the front of the queue while the head's timeDelay is at most fxTriggerTimer, and
    /// stops at the first head that is not ready. For example, with a timer of 1.5 and delays 0.5,
    /// 1.0, 2.0, the first two fire and 2.0 stays queued.
    /// </summary>
    protected void FireReadyFX(Queue<FXParameters> timeQueue, float fxTriggerTimer)
    {
        bool keepChecking = timeQueue.Count == 0;
        while (!keepChecking && timeQueue.Count > 0)
        {
            // Check if any FX are ready to be fired
            if (fxTriggerTimer >= timeQueue.Peek().timeDelay)
            {
                FXParameters fx = timeQueue.Dequeue();
                fx.fx.Fire();
            }
            else
            {
                keepChecking = true;
            }
        }
    }
}
