/*
 * Marks the object as tumbling for 0.75 seconds with a coroutine, then calls the delegate, while
 * IsTumbling reports the flag. Overlapping calls run separate coroutines, and the first one to
 * finish clears the flag.
 */
using System.Collections;
using UnityEngine;

public class TumbleBehavior : MonoBehaviour
{
    private float tumbleTime = 0.75f;
    private float recoverTime = 0.25f;
    Coroutine toInterrupt;
    private RigidbodyConstraints oldConstraints;

    private bool tumbling;

    public void StartTumble(TumbleDelegate tumbleDelegate)
    {
        StartCoroutine(TumbleCoroutine(tumbleDelegate));
    }

    IEnumerator TumbleCoroutine(TumbleDelegate tumbleDelegate)
    {
        tumbling = true;
        yield return new WaitForSeconds(tumbleTime);
        tumbling = false;

        if (tumbleDelegate != null)
            tumbleDelegate();
        
        yield break;
    }

    public bool IsTumbling()
    {
        return tumbling;
    }
}
