/*
 * Transition that holds off the base Pump until every wait object registered with
 * SceneTransitionManager reports Complete or the real-time limit runs out, then fast-forwards once
 * and lets the base class carry on. It draws nothing itself, since UpdateTransition is empty.
 * BeginTransition starts the DoWait coroutine that sets waitComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SceneTransitionWait : SceneTransition
{
	/// <summary>
	/// Seconds of real time counted once from the coroutine start and shared by all wait objects,
	/// e.g. if the first takes 30 s the rest get 5 s more.
	/// </summary>
	private const int MAX_WAIT_TIME = 35;

	private bool doWait = true;
	private bool waitComplete = false;
    private bool fastForwarded = false;

    private List<WaitObject> waitObjects;

	void Awake()
	{
	}

    public override void PrepareTransition() {
        base.PrepareTransition();
    }

    public override void BeginTransition() {
        base.BeginTransition();

		if(doWait) StartCoroutine(DoWait());
    }

    public override void UpdateTransition(float t) {

    }

    public override void Pump() {
        if(doWait)
        {
            if(waitComplete)
            {
                if(!fastForwarded) {
                    // Done once; fastForwarded stops it repeating on later pumps.
                    FastForwardToEnd(2);
                    fastForwarded = true;
                }

                base.Pump();
            }
        }
        else
        {
            base.Pump();
        }
    }

    IEnumerator DoWait()
    {
        float startTime = Time.realtimeSinceStartup;

        // These waits for the list to exist and then become non-empty are not bounded by
        // MAX_WAIT_TIME.
        while(SceneTransitionManager.GetTransitionWaitObjects() == null)
        {
            yield return null;
        }

        while(SceneTransitionManager.GetTransitionWaitObjects().Count <= 0)
        {
            yield return null;
        }

        waitObjects = SceneTransitionManager.GetTransitionWaitObjects();
        for(int i=0; i < waitObjects.Count; i++)
        {
            while(!waitObjects[i].Complete && (Time.realtimeSinceStartup - startTime) < MAX_WAIT_TIME)
            {
                yield return null;
            }
        }

        waitComplete = true;
    }
}
